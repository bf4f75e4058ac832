// Stands in for WPF's System.Windows.Media.Visual under Mono, for the tests: the base of what
// can be drawn. Nothing is drawn.
namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }
}
