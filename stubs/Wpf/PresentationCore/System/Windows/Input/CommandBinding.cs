// Stands in for WPF's System.Windows.Input.CommandBinding, its collection and event data under
// Mono, for the tests: a command joined to its handlers, held for whoever routes to it.
using System.Collections.ObjectModel;

namespace System.Windows.Input
{
    public class CommandBinding
    {
        /// <summary>
        /// A null command is stored here, whereas WPF's CommandBinding throws
        /// ArgumentNullException.
        /// </summary>
        public CommandBinding(ICommand command)
        {
            Command = command;
        }

        public CommandBinding(ICommand command, ExecutedRoutedEventHandler executed)
            : this(command)
        {
            Executed += executed;
        }

        public CommandBinding(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
            : this(command, executed)
        {
            CanExecute += canExecute;
        }

        /// <summary>
        /// This setter accepts null, unlike WPF, whose setter throws.
        /// </summary>
        public ICommand Command { get; set; }

        public event ExecutedRoutedEventHandler Executed;

        public event CanExecuteRoutedEventHandler CanExecute;
    }

    public sealed class CommandBindingCollection : Collection<CommandBinding>
    {
        /// <summary>
        /// A null binding is added and its index returned, while WPF's collection rejects null.
        /// </summary>
        public new int Add(CommandBinding commandBinding)
        {
            base.Add(commandBinding);
            return Count - 1;
        }
    }

    public sealed class ExecutedRoutedEventArgs : RoutedEventArgs
    {
        internal ExecutedRoutedEventArgs(ICommand command, object parameter)
        {
            Command = command;
            Parameter = parameter;
        }

        public ICommand Command { get; }

        public object Parameter { get; }
    }

    public sealed class CanExecuteRoutedEventArgs : RoutedEventArgs
    {
        internal CanExecuteRoutedEventArgs(ICommand command, object parameter)
        {
            Command = command;
            Parameter = parameter;
        }

        public ICommand Command { get; }

        public object Parameter { get; }

        public bool CanExecute { get; set; }
    }

    public delegate void ExecutedRoutedEventHandler(object sender, ExecutedRoutedEventArgs e);

    public delegate void CanExecuteRoutedEventHandler(object sender, CanExecuteRoutedEventArgs e);
}
