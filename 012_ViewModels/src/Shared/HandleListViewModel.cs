using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Business;
using Business.Interfaces;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using ViewModels.Messages;
using ViewModels.ViewModels;
using System.Windows.Input;

namespace ViewModels.Shared
{
    /// <summary>
    /// This viewModel handles a view that has a list of views at the center.
    /// with buttons to add/remove lines.
    /// Indeed a handleListViewModelScenario
    /// </summary>
    /// <typeparam name="TViewModel">The IViewModel we must handle</typeparam>
    /// <typeparam name="TViewModelToSend">The parent ViewModel</typeparam>
    /// <typeparam name="TModel">The IModel we must handle</typeparam>
    /// <typeparam name="TModelContainer">The container containing the IModel</typeparam>
    public abstract class HandleListViewModel<TViewModel, TViewModelToSend, TModel, TModelContainer, TScenario> :
        HandleConversionViewModel<TScenario>, IHandleListViewModel<TViewModel, TModel, TScenario>
        where TViewModel : class, IHandleDataViewModel<TScenario>, IContainsModel<TModel>, IHasNumber
        where TViewModelToSend : IParentMainModuleViewModel
        where TModel : class, IHasNumber
        where TModelContainer : class, IModelContainer<TModel>
        where TScenario : class, IScenario
    {
        protected abstract TModelContainer _modelContainer { get; }

        /// <summary>
        /// Creates the ChildViewModel from the model
        /// </summary>
        /// <param name="model">The model to create the VM from</param>
        /// <returns></returns>
        protected abstract TViewModel CreateChildViewModel(TModel model);

        public HandleListViewModel(IMessenger messenger = null, RegisterToken token = RegisterToken.None)
            : base(messenger, token)
        { }

        public HandleListViewModel(IMessenger messenger, IDataProvider dataProvider, RegisterToken token = RegisterToken.None)
            : base(messenger, token)
        {
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// Command that adds a line to the ItemList
        /// </summary>
        ICommand _addLineCommand { get; set; }
        public ICommand AddLineCommand
        {
            get
            {
                // Created lazily once; the false argument is MVVM Light's keepTargetAlive flag, so
                // the command holds its target weakly.
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(() =>
                    {
                        AddLine();
                    }, false);
                }
                return _addLineCommand;
            }
        }

        /// <summary>
        /// Command that removes line at index to the ItemList
        /// </summary>
        ICommand _removeLineCommand { get; set; }
        public ICommand RemoveLineCommand
        {
            get
            {
                if (_removeLineCommand == null)
                {
                    // The parameter is the 1-based row Number, not a list position.
                    _removeLineCommand = new RelayCommand<int>((x) =>
                    {
                        RemoveLine(x);
                    }, false);
                }
                return _removeLineCommand;
            }
        }

        public ObservableCollection<TViewModel> ItemList { get; set; }

        /// <summary>
        /// Returns wether or not there is any TViewModels in ItemList
        /// </summary>
        public bool IsAny => ItemList != null && ItemList.Count > 0;

        /// <summary>
        /// Old children must be detached before the list is replaced, or they keep receiving
        /// messages.
        /// </summary>
        private void DisconnectChildrenFromMessenger()
        {
            if (ItemList != null)
            {
                foreach (TViewModel child in ItemList)
                    child.DisconnectFromMessenger();
            }
        }

        /// <summary>
        /// Creates a new ViewModel with model
        /// </summary>
        private void CreateNewItem()
        {
            TModel model = _modelContainer.CreateAndAddItem(_dataProvider);

            TViewModel item = CreateChildViewModel(model);
            // Children share the parent's undo root, so their edits join the same undo history.
            item.UndoRootValue = UndoRootValue;
            item.SetProjectContext(_scenarioManager);

            ItemList.Add(item); // the view model has been created and added a new row to the viewModel
        }

        /// <summary>
        /// Replaces an old view model with a new view model
        /// </summary>
        public void AddNewItem(TModel model, bool replace)
        {
            _modelContainer.AddItem(model, replace);

            TViewModel item = CreateChildViewModel(model);
            item.UndoRootValue = UndoRootValue;
            item.SetProjectContext(_scenarioManager);

            TViewModel existing = null;
            if (replace)
            {
                foreach (TViewModel vm in ItemList)
                {
                    if (vm.Number == model.Number)
                    {
                        existing = vm;
                        break;
                    }
                }
            }

            if (existing != null)
            {
                existing.DisconnectFromMessenger();
                ItemList[ItemList.IndexOf(existing)] = item; // the old row is replaced by the new view model
            }
            else
            {
                ItemList.Add(item); // the view model has been created and added a new row to the viewModel
            }
        }

        /// <summary>
        /// Handles the AddEvent from the GUI by adding a TViewModel to the ItemList and send a OnDataChanged Token
        /// </summary>
        protected void AddLine()
        {
            CreateNewItem();

            RaisePropertyChanged(nameof(ItemList));
            Messenger.Send<OnDataChangedMessage, TViewModelToSend>(new OnDataChangedMessage());
        }

        /// <summary>
        /// Handles the RemoveEvent from the GUI by removing a TViewModel to the ItemList and send a OnDataChanged Token
        /// </summary>
        /// <param name="i">The index of the TViewModel to remove</param>
        protected void RemoveLine(int i)
        {
            // The container takes the 1-based number, while the list position is i - 1; for
            // example row 3 is ItemList[2].
            _modelContainer.RemoveItem(i);

            // RemoveAt raises CollectionChanged, which rebuilds the container from ItemList and
            // renumbers the rows.
            ItemList.RemoveAt(i - 1);

            RaisePropertyChanged(nameof(ItemList));
            Messenger.Send<OnDataChangedMessage, TViewModelToSend>(new OnDataChangedMessage());
        }

        /// <summary>
        /// Handles all the operations for resetting own values.
        /// </summary>
        public override void ResetValues()
        {
            SyncWithModel();
        }

        /// <summary>
        /// Handles all the operations for syncing own values with model.
        /// </summary>
        public override void SyncWithModel()
        {
            DisconnectChildrenFromMessenger();
            ItemList = new ObservableCollection<TViewModel>();

            // Models are renumbered from 1 in container order before their view models are built.
            int i = 1;
            foreach (TModel model in _modelContainer.GetItems())
            {
                model.Number = i;
                TViewModel item = CreateChildViewModel(model);
                item.UndoRootValue = UndoRootValue;
                item.SetProjectContext(_scenarioManager);
                ItemList.Add(item);
                i++;
            }

            // The handler is attached only after filling, so the initial Adds do not trigger a
            // container rebuild.
            ItemList.CollectionChanged += OnCollectionChanged;
        }

        protected virtual void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DefaultChangeFactory.Current.OnCollectionChanged(this, "ItemList", ItemList, e, "ItemList CHANGED");

            // The container is rebuilt from ItemList on every change, so the view model order is
            // the source of truth and numbers stay 1..n without gaps.
            _modelContainer.Clear();

            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].Number = i + 1;
                ItemList[i].Update();
            }

            // now get the remaining items in the vm, and start from there
            foreach (TViewModel vm in ItemList)
            {
                _modelContainer.AddItem(vm.Model, false);
            }
        }

        /// <summary>
        /// Handles all the operations for updating own GUI.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(ElevationDefinition));
            RaisePropertyChanged(nameof(ItemList));

            if (ItemList != null && ItemList.Count > 0)
            {
                foreach (var item in ItemList)
                {
                    item.Update();
                }
            }
        }
    }
}
