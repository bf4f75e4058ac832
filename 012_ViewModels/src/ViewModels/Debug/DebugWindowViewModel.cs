/*
 * Collects diagnostic data for a debug window. It logs the names of lifecycle calls and
 * data-change events into Messages, tracks two counters pushed in through notification messages,
 * and shows the undo and redo change sets of a chosen tab's undo root. The constructor subscribes
 * to the messenger resolved from the service locator and builds the list of roots. Every incoming
 * message ends in UpdateLists, which raises change notifications so bound views re-read Messages
 * and both stacks. The stacks are rebuilt from UndoService on each read and are never cached.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor;
using ViewModels.ViewModels.Durability.Corrosion;
using ViewModels.ViewModels.Durability.Results;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Synthesis;

namespace ViewModels.ViewModels.Debug
{
    /// <summary>
    ///     Class DebugWindowViewModel.
    ///     Implements the <see cref="ViewModels.Shared.HandleDataViewModel{IDurabilityScenario}" />
    /// </summary>
    /// <seealso cref="ViewModels.Shared.HandleDataViewModel{IDurabilityScenario}" />
    public class DebugWindowViewModel : HandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// Entries are only ever added, so the list keeps growing. It is a plain List, so views see
        /// new entries only after UpdateLists raises a change for it.
        /// </summary>
        public List<string> Messages { get; set; } = new List<string>();

        /// <summary>
        /// The subscriptions below use the messenger resolved from the service locator, not the
        /// messenger parameter, which is only handed to the base class together with the All token.
        /// </summary>
        public DebugWindowViewModel(IMessenger messenger) : base(messenger, RegisterToken.All)
        {
            // Recompute undostacks list
            CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Register<OnDataChangedMessage>(this, x =>
            {
                Messages.Add("DataChanged");
                UpdateLists();
            });

            // Any NotificationMessage is decoded by HandleMessage before the lists are refreshed.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Register<NotificationMessage>(this, x =>
            {
                HandleMessage(x);
                UpdateLists();
            });

            // Roots must be filled before UndoList or RedoList is read, since both index into it.
            InitListOfRoots();
        }

        /// <summary>
        /// Does the same work as the OnDataChangedMessage subscription, for callers that invoke it
        /// directly.
        /// </summary>
        public void OnDataChangedMessage()
        {
            Messages.Add("DataChanged");
            UpdateLists();
        }

        /// <summary>
        /// The first character selects the counter and the rest is parsed as an integer: "15" sets
        /// NbSheetPiles to 15 and "27" sets NbSteelGrades to 7. Any other leading character is
        /// ignored. An empty or null notification, or a non-numeric tail, throws inside the try,
        /// the exception is swallowed, and both counters stay unchanged.
        /// </summary>
        private void HandleMessage(NotificationMessage notif)
        {
            try
            {
                if (notif.Notification[0].ToString() == "1")
                {
                    NbSheetPiles = int.Parse(notif.Notification.Substring(1));
                    RaisePropertyChanged(nameof(NbSheetPiles));
                }
                else if (notif.Notification[0].ToString() == "2")
                {
                    NbSteelGrades = int.Parse(notif.Notification.Substring(1));
                    RaisePropertyChanged(nameof(NbSteelGrades));
                }
            }
            catch (Exception) { }
        }

        public override void ResetValues()
        {
            Messages.Add("ResetValues");
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            Messages.Add("Update");
        }

        /// <summary>
        /// Each root pairs a tab view model resolved from the service locator, which serves as the
        /// undo-service key, with a display label. The order of the entries fixes which tab each
        /// SelectedRootIndex value selects.
        /// </summary>
        public void InitListOfRoots()
        {
            Roots = new List<Pair<object, string>>
            {
                new Pair<object, string>(
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<ISheetPileTabViewModel>(),
                    "Sheet pile tab"),
                new Pair<object, string>(
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<ICorrosionTabViewModel>(),
                    "Corrosion tab"),
                new Pair<object, string>(
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<ISynthesisTabViewModel>(),
                    "Synthesis tab"),
                new Pair<object, string>(
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<IResultsTabViewModel>(),
                    "Results tab"),
                new Pair<object, string>(
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<IAnchorTabViewModel>(),
                    "Anchor tab"),
            };
        }

        public int NbSheetPiles { get; set; }

        public int NbSteelGrades { get; set; }

        public List<Pair<object, string>> Roots { get; private set; }

        /// <summary>
        /// Setting this raises no notification, so the stacks refresh only when UpdateLists runs.
        /// </summary>
        public int SelectedRootIndex { get; set; }

        /// <summary>
        /// Looks up the undo root of the selected tab. The index starts at 0, which is the sheet
        /// pile tab; any value outside 0 to 4 throws when the list is read.
        /// </summary>
        public List<ChangeSet> UndoList => UndoService.Current[Roots[SelectedRootIndex].First].UndoStack.ToList();

        public List<ChangeSet> RedoList => UndoService.Current[Roots[SelectedRootIndex].First].RedoStack.ToList();

        private ICommand _updateListsCommand { get; set; }
        public ICommand UpdateListsCommand
        {
            get
            {
                if (_updateListsCommand == null)
                {
                    // Created on first access and reused afterwards.
                    _updateListsCommand = new RelayCommand(() => UpdateLists());
                }
                return _updateListsCommand;
            }
        }

        public void UpdateLists()
        {
            RaisePropertyChanged("Messages");
            RaisePropertyChanged(nameof(UndoList));
            RaisePropertyChanged(nameof(RedoList));
        }
    }
}
