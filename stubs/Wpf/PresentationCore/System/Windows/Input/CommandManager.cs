// Stands in for WPF's System.Windows.Input.CommandManager under Mono, for the tests: MVVM
// Light's RelayCommand hangs its CanExecuteChanged on RequerySuggested and raises it through
// InvalidateRequerySuggested. With no dispatcher to defer to, the event is raised at once.
// Class command bindings route nothing here: no window executes commands under the tests.

namespace System.Windows.Input
{
    public sealed class CommandManager
    {
        private static readonly object Sync = new object();

        private static EventHandler _requerySuggested;

        private CommandManager()
        {
        }

        public static event EventHandler RequerySuggested
        {
            add { lock (Sync) { _requerySuggested += value; } }
            remove { lock (Sync) { _requerySuggested -= value; } }
        }

        public static void InvalidateRequerySuggested()
        {
            EventHandler handler;
            lock (Sync)
            {
                handler = _requerySuggested;
            }

            handler?.Invoke(null, EventArgs.Empty);
        }

        public static void RegisterClassCommandBinding(Type type, CommandBinding commandBinding)
        {
        }
    }
}
