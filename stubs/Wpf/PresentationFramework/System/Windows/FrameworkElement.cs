// Stands in for WPF's System.Windows.FrameworkElement under Mono, for the tests: an element
// that holds its state and lays out nothing, so its actual size is the size asked for.
namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public double Width { get; set; } = double.NaN;

        public double Height { get; set; } = double.NaN;

        public double ActualWidth => double.IsNaN(Width) ? 0.0 : Width;

        public double ActualHeight => double.IsNaN(Height) ? 0.0 : Height;
    }
}
