/*
 * Connects WPF undo and redo to the MonitoredUndo service. Every undo action goes to the UndoRoot
 * that UndoService.Current returns for UndoRootValue, which defaults to 1, so all instances that
 * keep that value share one history. Outside design mode the constructor adds instance bindings
 * for ApplicationCommands.Undo and Redo. Once per concrete type it also adds class bindings that
 * route to the sending instance. HandleUndo and HandleRedo offer the same actions as lazily built
 * relay commands, and OnWindowLoaded subscribes to stack changes so bound views of UndoStack and
 * RedoStack refresh.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;
using ViewModels.Messages.Shared;
using Common.Enums;

namespace ViewModels.Shared
{
    public abstract class UndoRedoViewModel : ViewModelBase, ISupportsUndo, IUndoRedoVm
    {
        #region "Properties"

        // =====================================================
        // Undo Redo Properties Definitions
        // =====================================================
        public virtual Object UndoRootValue { get; set; } = 1;

        public IMessenger Messenger { get; }

        /// <summary>
        /// Static and shared by all view models; its setter raises no change notification, so
        /// dependent labels must be refreshed separately.
        /// </summary>
        public static UnitSystem CurrentSystemUnit { get; set; }

        /// <summary>
        /// Resolves the undo root on each read, so a changed UndoRootValue takes effect at once.
        /// </summary>
        public IEnumerable<ChangeSet> UndoStack => UndoService.Current[UndoRootValue].UndoStack;

        public IEnumerable<ChangeSet> RedoStack => UndoService.Current[UndoRootValue].RedoStack;

        public CommandBindingCollection CommandBindings => _commandBindings;

        /// <summary>
        /// Returns the same collection as CommandBindings.
        /// </summary>
        public CommandBindingCollection RegisterCommandBindings => _commandBindings;

        #endregion
        // =====================================================
        // Constructor
        // =====================================================
        public UndoRedoViewModel(IMessenger messenger)
        {
            // In design mode no command bindings are created, neither per instance nor per class.
            if (!IsInDesignModeStatic)
            {
                InitialiseCommandBindings();
            }

            Messenger = messenger;
        }
        public abstract void Update();

        // =====================================================
        // Undo Redo Command Definitions
        // =====================================================
        private ICommand _sendWarningMessage { get; set; }
        public ICommand SendWarningMessage
        {
            get
            {
                if (_sendWarningMessage == null)
                {
                    // Created on first read; it sends the command parameter as a warning footnote,
                    // and sends nothing when Messenger is null.
                    _sendWarningMessage = new RelayCommand<string>(x =>
                    {
                        Messenger?.Send(new FootNoteMessage(x, FootNoteType.Warning));
                    });
                }
                return _sendWarningMessage;
            }
        }

        // undo command
        private ICommand _handleUndo { get; set; }
        public ICommand HandleUndo
        {
            get
            {
                if (_handleUndo == null)
                {
                    // CanExecute asks the shared root, so the command is disabled while that
                    // root's undo stack is empty.
                    _handleUndo = new RelayCommand(() => { UndoService.Current[UndoRootValue].Undo(); },
                                                   () => { return UndoService.Current[UndoRootValue].CanUndo; });
                }
                return _handleUndo;
            }
        }

        // redo command
        private ICommand _handleRedo { get; set; }
        public ICommand HandleRedo
        {
            get
            {
                if (_handleRedo == null)
                {
                    _handleRedo = new RelayCommand(() => { UndoService.Current[UndoRootValue].Redo(); },
                                                   () => { return UndoService.Current[UndoRootValue].CanRedo; });
                }
                return _handleRedo;
            }
        }

        protected CommandBindingCollection _commandBindings = new CommandBindingCollection();
        /// <summary>
        /// Records the types that already hold class bindings. Class bindings apply to every
        /// instance of a type, so registering them again per instance would add duplicate handlers.
        /// </summary>
        private static readonly HashSet<Type> _classBindingTypes = new HashSet<Type>();
        protected virtual void InitialiseCommandBindings()
        {
            CommandBinding _undoBinding = new CommandBinding(ApplicationCommands.Undo, new ExecutedRoutedEventHandler(UndoExecuted), new CanExecuteRoutedEventHandler(UndoCanExecute));
            CommandBinding _redoBinding = new CommandBinding(ApplicationCommands.Redo, new ExecutedRoutedEventHandler(RedoExecuted), new CanExecuteRoutedEventHandler(RedoCanExecute));

            // Class bindings register once per type and route to the sender instance.
            if (_classBindingTypes.Add(GetType()))
            {
                // The handler acts on the sender cast to UndoRedoViewModel; a sender of any other
                // type is ignored.
                CommandManager.RegisterClassCommandBinding(GetType(), new CommandBinding(ApplicationCommands.Undo, (s, e) => (s as UndoRedoViewModel)?.UndoExecuted(s, e), (s, e) => (s as UndoRedoViewModel)?.UndoCanExecute(s, e)));
                CommandManager.RegisterClassCommandBinding(GetType(), new CommandBinding(ApplicationCommands.Redo, (s, e) => (s as UndoRedoViewModel)?.RedoExecuted(s, e), (s, e) => (s as UndoRedoViewModel)?.RedoCanExecute(s, e)));
            }
            // Instance bindings are added for every constructed view model, alongside the per-type
            // class bindings.
            CommandBindings.Add(_undoBinding);
            CommandBindings.Add(_redoBinding);
        }

        /// <summary>
        /// Each call adds one more handler to both stack events of the current root.
        /// </summary>
        protected virtual void OnWindowLoaded()
        {
            UndoRoot root = UndoService.Current[UndoRootValue];
            root.UndoStackChanged += OnUndoStackChanged;
            root.RedoStackChanged += OnRedoStackChanged;
        }

        protected void RedoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UndoService.Current[UndoRootValue].Redo();
        }
        protected void RedoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = UndoService.Current[UndoRootValue].CanRedo;
        }

        protected void UndoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UndoService.Current[UndoRootValue].Undo();
        }

        protected void UndoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = UndoService.Current[UndoRootValue].CanUndo;
        }

        private void OnUndoStackChanged(object sender, EventArgs e)
        {
            RefreshUndoStackList();
        }

        private void OnRedoStackChanged(object sender, EventArgs e)
        {
            RefreshUndoStackList();
        }

        /// <summary>
        /// Refreshes the default collection views so bound lists re-read both stacks.
        /// </summary>
        protected void RefreshUndoStackList()
        {
            CollectionViewSource.GetDefaultView(UndoStack).Refresh();
            CollectionViewSource.GetDefaultView(RedoStack).Refresh();
        }

        public object GetUndoRoot()
        {
            return UndoRootValue;
        }

        /// <summary>
        /// Empties the history of the shared root, affecting every instance with the same
        /// UndoRootValue.
        /// </summary>
        public void ClearUndoRedoStacks()
        {
            UndoService.Current[UndoRootValue].Clear();
        }
    }
}
