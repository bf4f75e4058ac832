// Stands in for WPF's System.Windows.RoutedEventArgs under Mono, for the tests: the data of an
// event; nothing routes it.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
