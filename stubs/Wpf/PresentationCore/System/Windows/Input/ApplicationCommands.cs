// Stands in for WPF's System.Windows.Input.ApplicationCommands under Mono, for the tests: the
// standard commands the view models bind, each one shared instance.
namespace System.Windows.Input
{
    public static class ApplicationCommands
    {
        public static RoutedUICommand New { get; } = new RoutedUICommand();

        public static RoutedUICommand Open { get; } = new RoutedUICommand();

        public static RoutedUICommand Save { get; } = new RoutedUICommand();

        public static RoutedUICommand Print { get; } = new RoutedUICommand();

        public static RoutedUICommand Undo { get; } = new RoutedUICommand();

        public static RoutedUICommand Redo { get; } = new RoutedUICommand();
    }
}
