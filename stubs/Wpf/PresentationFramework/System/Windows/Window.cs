// Stands in for WPF's System.Windows.Window under Mono, for the tests: an empty shell, so
// that the dialog messages and view models that name a window can be used. It shows nothing;
// closing it does nothing.
namespace System.Windows
{
    public class Window : FrameworkElement
    {
        public void Close()
        {
        }
    }
}
