// Stands in for WPF's System.Windows.Media.ImageSource under Mono, for the tests: an image,
// never drawn.
namespace System.Windows.Media
{
    public abstract class ImageSource : DependencyObject
    {
    }
}
