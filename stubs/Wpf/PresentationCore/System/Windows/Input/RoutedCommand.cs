// Stands in for WPF's System.Windows.Input.RoutedCommand and RoutedUICommand under Mono, for the
// tests: a command with its key gestures. With no element tree to route through, it finds no
// handler: it cannot execute and executing it does nothing.
namespace System.Windows.Input
{
    public class RoutedCommand : ICommand
    {
        private InputGestureCollection _inputGestures;

        public InputGestureCollection InputGestures => _inputGestures ?? (_inputGestures = new InputGestureCollection());

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return false;
        }

        void ICommand.Execute(object parameter)
        {
        }
    }

    public class RoutedUICommand : RoutedCommand
    {
    }
}
