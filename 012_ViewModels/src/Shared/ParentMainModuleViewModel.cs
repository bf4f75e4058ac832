/*
 * Base view model for a module's main window, built over the base class's scenario manager. Its
 * lazily created commands forward to methods that mostly talk to the rest of the program by
 * sending messages: dialogs, project save, load and new, module changes and footnotes.
 * Confirmation dialogs answer through the DialogResult property, which is read right after the
 * message is sent. Scenario navigation goes through CurrentScenario, which records undo entries
 * and raises property changes for the titles and list bound to it. Derived classes supply scenario
 * loading, project loading, export, printing, calculation and the reaction to scenario creation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Business.Shared;
using Business.Shared.Interface;
using Common;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Common.Logging;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using ViewModels.Messages;
using ViewModels.Messages.Shared;

namespace ViewModels.Shared
{
    /// <summary>
    /// TScenario is the scenario type held by the base class's _scenarioManager, while UMainType
    /// only parameterizes the scenario dialog and the scenario list view models.
    /// </summary>
    public abstract class ParentMainModuleViewModel<TScenario, UMainType> : HandleDataViewModel<TScenario>, IParentMainModuleViewModel<TScenario, UMainType>, IHandleOpenFileDialog, IHandleValidationDialog
        where TScenario : class, IScenario
        where UMainType : IParentMainModuleViewModel
    {
        /// <summary>
        /// The active tab. SwitchToTab disconnects the previous one from the messenger before
        /// connecting the new one, so it must already hold a tab before the first switch.
        /// </summary>
        public IHandleDataViewModel<TScenario> CurrentViewModel { get; set; }
        public ViewModels.Shared.IScenarioViewModel<UMainType> ScenarioViewModel { get; set; }
        public ViewModels.Shared.IAboutWindowViewModel _aboutWindow { get; set; }
        /// <summary>
        /// Filled by derived classes. SwitchToTab and ClearUndoRedo walk it, so it must be set
        /// before either runs.
        /// </summary>
        public List<IHandleDataViewModel<TScenario>> Tabs { get; set; }

        public List<LanguageViewModel> Languages { get; set; } = new List<LanguageViewModel>();
        protected List<BackgroundWorker> _workers = new List<BackgroundWorker>();

         #region Commands, RelayCommands
        /// <summary>
        /// Each command is created on the first read of its property and cached in its backing
        /// field, so bindings always get the same instance. A Window-typed command receives the
        /// owning window as its command parameter.
        /// </summary>
        private ICommand _showAboutWindowCommand;
        public ICommand ShowAboutWindowCommand => _showAboutWindowCommand ?? (_showAboutWindowCommand = new RelayCommand<Window>(x =>
        {
            ShowAboutWindow(x);
        }));

        private ICommand _switchToDralelia;
        public ICommand SwitchToDralelia => _switchToDralelia ?? (_switchToDralelia = new RelayCommand(() =>
        {
            ChangeModule(ModuleType.Dralelia);
        }));

        private ICommand _printCommand;
        public ICommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand<Window>(x =>
        {
            Print(x);
        }));

        private ICommand _switchToDurability;
        public ICommand SwitchToDurability => _switchToDurability ?? (_switchToDurability = new RelayCommand(() =>
        {
            ChangeModule(ModuleType.Durability);
        }));

        private ICommand _loadProjectCommand;
        public ICommand LoadProjectCommand => _loadProjectCommand ?? (_loadProjectCommand = new RelayCommand<Window>(x =>
        {
            LoadProject(x);
        }));

        private ICommand _saveProjectCommand;
        public ICommand SaveProjectCommand => _saveProjectCommand ?? (_saveProjectCommand = new RelayCommand(() =>
        {
            SaveProject();
        }, () =>
        {
            // Plain Save is enabled only for a project that already has a path and has unsaved
            // changes. ProjectHasChanged raises no notification, so the enabled state follows
            // WPF's command requery.
            return !string.IsNullOrEmpty(ProjectPath) && ProjectHasChanged;
        }));

        private ICommand _saveProjectAsCommand;
        public ICommand SaveProjectAsCommand => _saveProjectAsCommand ?? (_saveProjectAsCommand = new RelayCommand(() =>
        {
            SaveProjectAs();
        }));

        private ICommand _changeLanguageCommand;
        public ICommand ChangeLanguageCommand => _changeLanguageCommand ?? (_changeLanguageCommand = new RelayCommand<LanguageViewModel>(x =>
        {
            ChangeLanguage(x);
        }));

        private ICommand _changeUnitSystemCommand;
        public ICommand ChangeUnitSystemCommand => _changeUnitSystemCommand ?? (_changeUnitSystemCommand = new RelayCommand<UnitSystem>(x =>
        {
            ChangeUnitSystem(x);
        }));

        private ICommand _closeCommand;
        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand<Window>(x =>
        {
            Close(x);
        }));

        private ICommand _newProjectCommand;
        public ICommand NewProjectCommand => _newProjectCommand ?? (_newProjectCommand = new RelayCommand<Window>(x =>
        {
            NewProject(x);
        }));

        private ICommand _exportCommand;
        public ICommand ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand(
                                              () =>
                                              {
                                                  Export();
                                              }));

        private ICommand _refreshMessagesCommand;
        public ICommand RefreshMessagesCommand => _refreshMessagesCommand ?? (_refreshMessagesCommand = new RelayCommand(
                                              () =>
                                              {
                                                  // Sends an empty behavior footnote under this view
                                                  // model's token, reaching only receivers registered
                                                  // with that token.
                                                  RefreshMessagee();
                                              }));

        /// <summary>
        /// Runs for every CreateScenarioMessage. The four-argument constructor registers it without
        /// a token.
        /// </summary>
        protected abstract void OnCreateScenario(CreateScenarioMessage x);

        private ICommand _changeScenarioCommand { get; set; }
        public ICommand ChangeScenarioCommand => _changeScenarioCommand ?? (_changeScenarioCommand = new RelayCommand<IScenario>(x =>
                                                     {
                                                         ChangeScenario(x);
                                                     }));

        private ICommand _changeToPreviewScenarioCommand;
        public ICommand ChangeToPreviewScenarioCommand => _changeToPreviewScenarioCommand ?? (_changeToPreviewScenarioCommand =
                                                              new RelayCommand(() =>
                                                              {
                                                                  // Steps back one place in the scenario list. The
                                                                  // guard enables it only from index 1 up: with three
                                                                  // scenarios and index 2 it opens index 1, and at
                                                                  // index 0 it is disabled.
                                                                  ChangeScenario(_scenarioManager.Scenarios[CurrentScenarioIndex - 1]);
                                                              }, CanChangeToPreviewScenario));

        private ICommand _changeToNextScenarioCommand;
        public ICommand ChangeToNextScenarioCommand => _changeToNextScenarioCommand ?? (_changeToNextScenarioCommand = new RelayCommand(() =>
                                                           {
                                                               // Steps forward one place while index + 1 is below
                                                               // the count. With three scenarios, index 1 opens
                                                               // index 2, and index 2 is disabled.
                                                               ChangeScenario(_scenarioManager.Scenarios[CurrentScenarioIndex + 1]);
                                                           }, CanChangeToNextScenario));

        private ICommand _createScenarioCommand;
        public ICommand CreateScenarioCommand => _createScenarioCommand ?? (_createScenarioCommand = new RelayCommand<Window>(x =>
                                                     {
                                                         CreateScenario(x);
                                                     }));

        private ICommand _deleteScenarioCommand;
        public ICommand DeleteScenarioCommand => _deleteScenarioCommand ?? (_deleteScenarioCommand = new RelayCommand<Window>(x =>
                                                     {
                                                         // Deletion is allowed only while more than one
                                                         // scenario exists, so DeleteScenario can always fall
                                                         // back to Scenarios[0].
                                                         DeleteScenario(x);
                                                     }, x => CanDeleteScenario()));

        private ICommand _copyScenarioCommand;
        public ICommand CopyScenarioCommand => _copyScenarioCommand ?? (_copyScenarioCommand = new RelayCommand<Window>(x =>
                                                   {
                                                       CopyScenario(x);
                                                   }));
        #endregion

        protected abstract void Export();

        protected abstract void LoadScenario(TScenario scenario);

        public abstract void Calculate();

        #region Properties
        /// <summary>
        /// A proxy for the scenario manager's current scenario. The setter records the old and new
        /// value with the undo change factory before assigning, so the change can be undone.
        /// Assigning the same instance returns early and leaves no undo entry.
        /// </summary>
        public TScenario CurrentScenario
        {
            get { return _scenarioManager.CurrentScenario; }
            set
            {
                if (_scenarioManager.CurrentScenario == value) return;

                DefaultChangeFactory.Current.OnChanging(this, "CurrentScenario", CurrentScenario, value, "CurrentScenario Changed");

                _scenarioManager.CurrentScenario = value;
                RaisePropertyChanged("CurrentScenario");
            }
        }

        public int CurrentScenarioIndex
        {
            get
            {
                // The lookup compares references, so it returns -1 when the current scenario is
                // not in the list, as well as when there is no manager.
                if (_scenarioManager != null)
                    return _scenarioManager.Scenarios.FindIndex(x => x == CurrentScenario);

                return -1;
            }

            set
            {
                // An index outside the list makes the List indexer throw before anything changes.
                var changedScenario = _scenarioManager.Scenarios[value];

                if (changedScenario == CurrentScenario) return;

                DefaultChangeFactory.Current.OnChanging(this, "CurrentScenarioIndex", CurrentScenarioIndex, changedScenario, "CurrentScenarioIndex Changed");

                // Going through the CurrentScenario setter records a second undo entry for the
                // scenario itself. The setter also raises CurrentScenario, and the extra
                // notifications here refresh the title.
                CurrentScenario = changedScenario;
                RaisePropertyChanged("CurrentScenario");
                RaisePropertyChanged("ScenarioTitle");
            }
        }

        /// <summary>
        /// Fills the localized template with the current scenario's description, so a current
        /// scenario must exist.
        /// </summary>
        public string CopyScenarioName => string.Format(LanguageProvider.Get("CopyScenario"), _scenarioManager.CurrentScenario.Description);

        public string DeleteScenarioName => string.Format(LanguageProvider.Get("DeleteScenario"), _scenarioManager.CurrentScenario.Description);

        public string ScenarioTitle
        {
            get
            {
                string a;
                // Reading the title also keeps the validation error in _errors in step. A blank
                // description adds the "ScenarioNameEmpty" error, and the lookup first keeps it
                // from being added twice. A non-blank description removes it.
                if (string.IsNullOrWhiteSpace(CurrentScenario.Description))
                {
                    if (!_errors.TryGetValue("ScenarioTitle", out a))
                        _errors.Add("ScenarioTitle", LanguageProvider.GetError("ScenarioNameEmpty"));
                }
                else
                {
                    _errors.Remove("ScenarioTitle");
                }

                return CurrentScenario.Description;
            }
            // A blank name keeps the name editor open and records the error. A valid name closes
            // the editor and clears the error. The description is written even when blank, and
            // every display derived from it is then notified.
            set
            {
                string a;
                if (string.IsNullOrWhiteSpace(value))
                {
                    if (!_errors.TryGetValue("ScenarioTitle", out a))
                        _errors.Add("ScenarioTitle", LanguageProvider.GetError("ScenarioNameEmpty"));
                    CanEditScenarioDescription = true;
                }
                else
                {
                    _errors.Remove("ScenarioTitle");
                    CanEditScenarioDescription = false;
                }

                CurrentScenario.Description = value;
                RaisePropertyChanged("CanEditScenarioDescription");
                RaisePropertyChanged("ScenarioTitle");
                RaisePropertyChanged("DeleteScenarioName");
                RaisePropertyChanged("CopyScenarioName");
                // The list getter builds new wrappers on every read, so this notification makes
                // bindings fetch a list showing the new description.
                RaisePropertyChanged("ScenarioListViewModel");
                RaisePropertyChanged("CanAcceptScenarioName");
                ScenarioListViewModel.ForEach(x => x.Update());
            }
        }

        /// <summary>
        /// False only while the editor is open and the name is blank. For example, editing with ""
        /// gives false, editing with "A" gives true, and a closed editor always gives true.
        /// </summary>
        public bool CanAcceptScenarioName => !string.IsNullOrWhiteSpace(CurrentScenario.Description) || !CanEditScenarioDescription;

        public RelayCommand MakeNameEditableCommand { get; }
        private void MakeNameEditable()
        {
            CanEditScenarioDescription = true;
        }

        private bool _canEditScenarioDescription;

        public bool CanEditScenarioDescription
        {
            get { return _canEditScenarioDescription; }
            set
            {
                if (value == _canEditScenarioDescription) return;
                _canEditScenarioDescription = value;
                RaisePropertyChanged("CanEditScenarioDescription");
            }
        }

        /// <summary>
        /// Checked on every read against a file relative to the current working directory.
        /// </summary>
        public bool ShowDralelia => File.Exists("Dralelia.txt");

        public string WallTitle
        {
            get
            {
                // Every display type other than HeadWall gets the anchor wall title.
                if (_scenarioManager.WallDisplayType != WallDisplayType.HeadWall)
                    return LanguageProvider.Get("AnchorWall");
                else
                    return LanguageProvider.Get("HeadWall");
            }
        }

        public string ProjectPath { get; set; }

        public bool ProjectHasChanged { get; set; }

        /// <summary>
        /// The file-name part of ProjectPath, for example "plan.prj" for "C:\work\plan.prj". A null
        /// path gives null.
        /// </summary>
        public string ProjectTitle => Path.GetFileName(ProjectPath);

        public bool IsMetric => UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric;

        public abstract bool IsScenarioMenuVisible { get; }

        /// <summary>
        /// Builds a new wrapper for each scenario on every read, each sharing this view model's
        /// messenger and token. Wrapper identities are therefore not kept between reads.
        /// </summary>
        public List<ViewModels.Shared.ScenarioViewModel<UMainType>> ScenarioListViewModel
        {
            get
            {
                var scenarioVMs = new List<ViewModels.Shared.ScenarioViewModel<UMainType>>();

                foreach (var scenario in _scenarioManager.Scenarios)
                {
                    scenarioVMs.Add(new ViewModels.Shared.ScenarioViewModel<UMainType>(this.Messenger, Token)
                    {
                        Scenario = scenario
                    });
                };

                return scenarioVMs;
            }
        }

        public string DialogFileName { get; set; }
        /// <summary>
        /// Set by whoever handles the confirmation dialog messages. Delete, Close, LoadProject and
        /// NewProject read it immediately after sending, so the handler must set it before Send
        /// returns.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        #endregion 

        /// <summary>
        /// Only hands the messenger and token to the base. This path registers no messages and
        /// builds no language list.
        /// </summary>
        public ParentMainModuleViewModel(IMessenger messenger, RegisterToken token) : base(messenger, token)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the base is set up before the scenario
        /// dialog registers under Token and before Load builds the language list.
        /// </summary>
        public ParentMainModuleViewModel(ViewModels.Shared.IScenarioViewModel<UMainType> scenarioViewModel, ViewModels.Shared.IAboutWindowViewModel aboutWindow, IMessenger messenger, RegisterToken token) : this(messenger, token)
        {
            messenger.Register<CreateScenarioMessage>(this, x => { OnCreateScenario(x);});

            ScenarioViewModel = scenarioViewModel;
            _aboutWindow = aboutWindow;
            MakeNameEditableCommand = new RelayCommand(MakeNameEditable);

            if (ScenarioViewModel != null)
            {
                ScenarioViewModel.Register(Token);
            }

            Load();
        }

        private void ShowAboutWindow(Window window)
        {
            Messenger.Send(new OnOpenDialogMessage(_aboutWindow, window));
        }

        /// <summary>
        /// IsNewScenario is set before the dialog opens, so the shared scenario dialog starts in
        /// create mode. CopyScenario clears it for copy mode.
        /// </summary>
        protected void CreateScenario(Window window)
        {
            Logging.Trace("Creating new empty scenario");
            ScenarioViewModel.IsNewScenario = true;
            Messenger.Send(new OnOpenDialogMessage(ScenarioViewModel, window, true));
        }

        protected void CopyScenario(Window window)
        {
            Logging.Trace("Copying Scenario " + CurrentScenario);
            ScenarioViewModel.IsNewScenario = false;
            Messenger.Send(new OnOpenDialogMessage(ScenarioViewModel, window, false, true));
        }

        protected void DeleteScenario(Window parent)
        {
            Messenger.Send(new OnConfirmationDialogMessage(this, string.Format(LanguageProvider.Get("AskDeleteScenario"), _scenarioManager.CurrentScenario.Description),false, parent));
            // The answer is read right after Send. Only Yes deletes.
            if (DialogResult == DialogResult.Yes)
            {
                Logging.Trace("Deleting Scenario " + CurrentScenario);
                _scenarioManager.Delete(CurrentScenario);
                // The manager's current scenario is set directly, not through the CurrentScenario
                // setter, so no undo entry is recorded. The guard left at least one scenario, so
                // index 0 exists.
                _scenarioManager.CurrentScenario = _scenarioManager.Scenarios[0];
                LoadScenario(CurrentScenario);
                RaisePropertyChanged("CurrentScenario");
                RaisePropertyChanged("ScenarioTitle");
                RaisePropertyChanged("ScenarioListViewModel");
            }
        }

        /// <summary>
        /// Scenarios of another type are ignored. This method does not assign CurrentScenario
        /// itself; switching is left to the derived LoadScenario, and the notifications that follow
        /// refresh the bindings.
        /// </summary>
        public virtual void ChangeScenario(IScenario scenario)
        {
            if (scenario as TScenario == null) return;

            LoadScenario(scenario as TScenario);
            RaisePropertyChanged("CurrentScenario");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioListViewModel");
        }

        private bool CanDeleteScenario()
        {
            if (_scenarioManager.Scenarios.Count <= 1) return false;

            return true;
        }

        private bool CanChangeToNextScenario()
        {

            // Without a scenario manager this reports true.
            if (_scenarioManager != null)
                if (CurrentScenarioIndex + 1 >= _scenarioManager.Scenarios.Count)
                    return false;

            return true;
        }

        private bool CanChangeToPreviewScenario()
        {
            if (CurrentScenarioIndex - 1 >= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Refreshes only the two localized scenario names. Tab switches, unit changes and the
        /// language change rely on it.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("DeleteScenarioName");
            RaisePropertyChanged("CopyScenarioName");
        }

        public override void CloseHelpPopups()
        {
            ApplyToChildren(x => x.CloseHelpPopups());
        }

        /// <summary>
        /// The order matters. The old tab leaves the messenger before the new one joins, and ZIndex
        /// 1 brings the new tab to the front. The undo root then follows the active tab, and the
        /// view syncs, closes help popups and refreshes its texts.
        /// </summary>
        protected virtual void SwitchToTab(IHandleDataViewModel<TScenario> vm)
        {
            if (CurrentViewModel == vm)
                return;

            CurrentViewModel.DisconnectFromMessenger();
            CurrentViewModel = vm;
            CurrentViewModel.ConnectToMessenger();
            Tabs.ForEach(x =>
            {
                if (x == CurrentViewModel) x.ZIndex = 1;
                else x.ZIndex = 0;
            });

            UndoRootValue = CurrentViewModel;
            RaisePropertyChanged("CurrentViewModel");
            RaisePropertyChanged("IsScenarioMenuVisible");
            SyncWithModel();
            CloseHelpPopups();
            Update();
        }

        private void RefreshMessagee()
        {
            Messenger.Send(new FootNoteMessage("", FootNoteType.Behavior), Token);
        }

        /// <summary>
        /// Clears the undo and redo history of every tab, not only the active one.
        /// </summary>
        protected void ClearUndoRedo()
        {
            foreach (var item in Tabs)
            {
                item.ClearUndoRedoStacks();
            }
        }

        private void ChangeModule(ModuleType moduleType)
        {
            Messenger.Send(new ChangeModuleMessage(moduleType));
        }

        /// <summary>
        /// Rebuilds the language list from configured pairs, where First is the display name and
        /// Second the code, and marks the current language. The current code must be among the
        /// configured ones, because the found entry is used directly.
        /// </summary>
        public virtual void Load()
        {
            Languages.Clear();
            foreach (var language in ConfigurationHandler.Languages)
            {
                Languages.Add(new LanguageViewModel(Messenger) { Name = language.First, Code = language.Second });
            };

            var languageCode = LanguageProvider.GetCurrentLanguage();

            Languages.Find(x => x.Code == languageCode).IsCurrent = true;
        }

        /// <summary>
        /// The choice is saved to configuration so it persists, and then both this view and the
        /// unit handler are refreshed. Choosing the unit already in use does nothing.
        /// </summary>
        protected virtual void ChangeUnitSystem(UnitSystem system)
        {
            if (UndoRedoViewModel.CurrentSystemUnit == system) return;

            UndoRedoViewModel.CurrentSystemUnit = system;
            ConfigurationHandler.SaveConfigValue(ConfigConstants.UnitSystem, system.ToString());

            Update();
            UnitHandler.Instance.Update();
            RaisePropertyChanged("IsMetric");
        }

        protected void SaveProject()
        {
            Messenger.Send(new SaveProjectMessage());
        }

        /// <summary>
        /// With unsaved changes, the user is asked first. Yes saves and then closes, No closes
        /// without saving, and Cancel keeps the window open. With no changes, the window closes
        /// directly.
        /// </summary>
        protected void Close(Window parent)
        {
            if (ProjectHasChanged)
            {
                Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskSave"), true, parent));
                if (DialogResult == DialogResult.Yes)
                {
                    SaveOrSaveAs();
                }
                else if (DialogResult == DialogResult.Cancel)
                    return;
            }
            if (parent != null)
                parent.Close();
        }

        protected void SaveProjectAs()
        {
            Messenger.Send(new SaveProjectAsMessage());
        }

        /// <summary>
        /// The same save prompt as Close. Only Cancel stops the load request.
        /// </summary>
        private void LoadProject(Window x)
        {
            if (ProjectHasChanged)
            {
                Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskSave"), true, x));
                if (DialogResult == DialogResult.Yes)
                {
                    SaveOrSaveAs();
                }
                else if (DialogResult == DialogResult.Cancel)
                    return;
            }
            Messenger.Send(new LoadProjectMessage());
        }

        /// <summary>
        /// The same save prompt as Close. Only Cancel stops the new-project request.
        /// </summary>
        protected void NewProject(Window parent)
        {
            if (ProjectHasChanged)
            {
                Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskSave"), true, parent));
                if (DialogResult == DialogResult.Yes)
                {
                    SaveOrSaveAs();
                }
                else if (DialogResult == DialogResult.Cancel)
                    return;
            }

            Messenger.Send(new NewProjectMessage());
        }

        protected virtual void ChangeLanguage(LanguageViewModel languageDisplayed)
        {
            //reset the current language
            Languages.ForEach(x=> x.IsCurrent = false);

            //the selected language is the current one
            languageDisplayed.IsCurrent = true;

            //update languages in language design
            Languages.ForEach(x => x.Update());

            // The provider switches before the name notifications, so the scenario names are
            // reformatted with the new language's templates.
            LanguageProvider.ChangeLanguage(languageDisplayed.Code);

            RaisePropertyChanged("DeleteScenarioName");
            RaisePropertyChanged("CopyScenarioName");
            Messenger.Send(new OnChangeLanguageMessage(languageDisplayed.Name));
        }

        /// <summary>
        /// Saves in place when a path is known. For example, a path of "a.prj" sends a save
        /// message, while an empty path asks for a file through Save As.
        /// </summary>
        protected void SaveOrSaveAs()
        {
            if (!string.IsNullOrEmpty(ProjectPath))
                SaveProject();
            else
                SaveProjectAs();
        }

        protected abstract void Print(Window parent);

        public abstract void LoadProject(IScenarioManager<TScenario> project);

        protected void OpenManual(string manual)
        {
            // Manuals/<language>/<manual> under the working directory, given by its full path,
            // which Mono needs to start it.
            var filename = Path.GetFullPath(Path.Combine("Manuals", ConfigurationHandler.GetFullLanguage(), manual));

            // A manual that fails to start is only logged, so the window keeps running.
            try
            {
                Process.Start(filename); 
            }
            catch (Exception e)
            {
                Logging.Trace(e.Message);
            }
           
        }
    }
}
