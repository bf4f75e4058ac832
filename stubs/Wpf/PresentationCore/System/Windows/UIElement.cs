// Stands in for WPF's System.Windows.UIElement under Mono, for the tests: an element that
// holds its state and draws nothing.
using System.Windows.Media;

namespace System.Windows
{
    public class UIElement : Visual
    {
        public bool IsEnabled { get; set; } = true;
    }
}
