/*
 * Coordinates the main window across two modules, Durability and Dralelia, one of which is held in
 * SelectedViewModel at a time. Messenger messages drive module switching, saving, loading, new
 * projects and the transfer of a Dralelia result into Durability. The WPF command bindings for
 * New, Open, Print, Save and Save As route to the same operations or to the selected module's
 * commands. The project path and unsaved flag are kept here and copied into both modules on every
 * save, load or new project, followed by Update so that the title and visibility bindings refresh.
 * File dialogs are requested by message and answer by setting DialogResult and DialogFileName on
 * this instance.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Application_.Providers;
using Business;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Logging;
using Common.Messages;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Dralelia;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using DurabilityProject = Business.Project;
using OnChangeLanguageMessage = ViewModels.Messages.OnChangeLanguageMessage;
using OnDataChangedMessage = ViewModels.Messages.OnDataChangedMessage;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Dralelia;
using Business.Shared;

namespace ViewModels.ViewModels
{
    /// <summary>
    /// Class MainViewModel.
    /// Implements the <see cref="UndoRedoViewModel" />
    /// Implements the <see cref="IHandleWindow" />
    /// Implements the <see cref="IHandleOpenFileDialog" />
    /// Implements the <see cref="IHandleValidationDialog" />
    /// </summary>
    /// <seealso cref="UndoRedoViewModel" />
    /// <seealso cref="IHandleWindow" />
    /// <seealso cref="IHandleOpenFileDialog" />
    /// <seealso cref="IHandleValidationDialog" />
    public class MainViewModel : UndoRedoViewModel,
        IMainViewModel, IHandleWindow, IHandleOpenFileDialog, IHandleValidationDialog
    {
        private readonly IAppSettingsProvider _appSettingsProvider;
        /// <summary>
        /// Writes project XML in SaveProject and reads it in LoadProject.
        /// </summary>
        public Providers.File.IExportProvider _exportProvider;
        /// <summary>
        /// Supplies fresh module projects in NewProject and is passed to the Dralelia export.
        /// </summary>
        protected IDataProvider _dataProvider;
        private ICommand _closeCommand;
        /// <summary>
        /// Set by Load(Window) and passed as owner to the warning, error and confirmation dialogs;
        /// it is null until then.
        /// </summary>
        protected Window _window;

        /// <summary>
        /// Passes a null messenger to the base; no handlers are registered and neither module is
        /// set.
        /// </summary>
        public MainViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// Registers the handlers for module switching and project file operations. It does not set
        /// the module view models, so those handlers work only once the injection constructor has
        /// assigned them.
        /// </summary>
        public MainViewModel(IMessenger messenger, IAppSettingsProvider appSettingsProvider)
            : base(messenger)
        {
            _appSettingsProvider = appSettingsProvider;

            // Handle messages
            messenger.Register<ChangeModuleMessage>(this, x => ChangeModule(x));

            // Save / Export
            messenger.Register<SaveProjectAsMessage>(this, x => SaveProjectAs());
            messenger.Register<SaveProjectMessage>(this, x => SaveProject());

            // Load
            messenger.Register<LoadProjectMessage>(this, x => LoadProject());
            messenger.Register<NewProjectMessage>(this, x => NewProject());

            // Dralelia to durability
            messenger.Register<ExportDraleliaToDurabilityMessage>(this, x => ExportDraleliaToDurability(x));
        }

        /// <summary>
        /// Used by Unity. It runs the messenger constructor first, then assigns the modules and
        /// providers, and subscribes to data changes through the base class's Messenger property.
        /// </summary>
        [InjectionConstructor]
        public MainViewModel(IDurabilityViewModel DurabilityViewModel, IAppSettingsProvider appSettingsProvider,
            IDraleliaViewModel draleliaViewModel, IMessenger messenger,
            Providers.File.IExportProvider exportProvider,
            IDataProvider dataProvider)
            : this(messenger, appSettingsProvider)
        {
            this.DurabilityViewModel = DurabilityViewModel;
            DraleliaViewModel = draleliaViewModel;
            _exportProvider = exportProvider;
            _dataProvider = dataProvider;

            Messenger.Register<OnDataChangedMessage>(this, x => OnDataChanged(x));

        }

        /// <summary>
        /// Any data change marks the project as unsaved, which appends "*" to Title once Update
        /// raises the change.
        /// </summary>
        private void OnDataChanged(OnDataChangedMessage x)
        {
            ProjectHasChanged = true;
            Update();
        }

        public IDurabilityViewModel DurabilityViewModel { get; set; }
        public IDraleliaViewModel DraleliaViewModel { get; set; }

        /// <summary>
        ///     Gets or sets the selected view model.
        /// </summary>
        /// <value>The selected view model.</value>
        public IParentMainModuleViewModel SelectedViewModel { get; set; }

        #region UndoRedoViewModel

        /// <summary>
        /// Undo and redo act on the selected module's root, or on the base root when no module is
        /// selected. Writes are ignored.
        /// </summary>
        public override object UndoRootValue
        {
            get
            {
                if (SelectedViewModel == null) return base.UndoRootValue;

                return SelectedViewModel.UndoRootValue;
            }
            set { }
        }

        #endregion

        #region VisibilityModule

        /// <summary>
        /// Compared by reference; both flags are false while no module is selected.
        /// </summary>
        public bool ShowDurability => SelectedViewModel == DurabilityViewModel;

        public bool ShowDralelia => SelectedViewModel == DraleliaViewModel;

        #endregion

        #region Project

        /// <summary>
        /// For a ProjectPath ending in Site.FENLEREN this gives Site. An empty path gives an empty
        /// string and a null path gives null; in both cases Title omits the " - " part.
        /// </summary>
        public string ProjectTitle => System.IO.Path.GetFileNameWithoutExtension(ProjectPath);

        public string ProjectPath { get; set; }

        public bool ProjectHasChanged { get; set; }

        #endregion

        #region Version and Module

        /// <summary>
        ///     Gets the version and module.
        /// </summary>
        /// <value>The version and module.</value>
        public string VersionAndModule
        {
            get
            {
                // Compared by reference with the two module instances; any other selection yields
                // an empty string.
                if (SelectedViewModel == DurabilityViewModel) return "Durability v" + _appSettingsProvider.DurabilityVersion;

                if (SelectedViewModel == DraleliaViewModel) return "Dralelia v" + _appSettingsProvider.DraleliaVersion;

                return string.Empty;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        ///     Gets the close command.
        /// </summary>
        /// <value>The close command.</value>
        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand(() => Close());
                return _closeCommand;
            }
        }

        #endregion

        #region IHandleWindow implementation

        /// <summary>
        ///     Gets the title of the window.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            // With Durability selected, a project file named Site.FENLEREN and unsaved changes,
            // this yields "Durability v" plus the configured version, followed by " - Site*".
            get
            {
                var t = VersionAndModule;

                t += !string.IsNullOrEmpty(ProjectTitle) ? " - " + ProjectTitle : "";

                if (ProjectHasChanged) t += "*";

                return t;
            }
        }

        /// <summary>
        ///     Gets the width.
        /// </summary>
        /// <value>The width.</value>
        public double Width => 1110;

        /// <summary>
        ///     Gets the width of the minimum.
        /// </summary>
        /// <value>The width of the minimum.</value>
        public double MinWidth => 1000;

        /// <summary>
        ///     Gets the height.
        /// </summary>
        /// <value>The height.</value>
        public double Height => 830;

        /// <summary>
        ///     Gets the height of the minimum.
        /// </summary>
        /// <value>The height of the minimum.</value>
        public double MinHeight => 700;

        #endregion

        #region IHandleOpenFileDialog implementation

        /// <summary>
        ///     Gets or sets the dialog result.
        /// </summary>
        /// <value>The dialog result.</value>
        public DialogResult DialogResult { get; set; }

        /// <summary>
        ///     Gets or sets the name of the dialog file.
        /// </summary>
        /// <value>The name of the dialog file.</value>
        public string DialogFileName { get; set; }

        #endregion

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is opened.
        /// </summary>
        /// <value><c>true</c> if this instance is opened; otherwise, <c>false</c>.</value>
        public bool IsOpened { get; set; }

        /// <summary>
        /// Exit leaves the selection as it is and returns at once. For either module, the new
        /// selection is loaded, synchronised, calculated and updated in that order, and then this
        /// view model refreshes its own bindings. Any other module type skips the assignment and
        /// runs the same sequence on the current selection.
        /// </summary>
        private void ChangeModule(ChangeModuleMessage x)
        {
            switch (x.ModuleType)
            {
                case ModuleType.Durability:
                    SelectedViewModel = DurabilityViewModel;
                    break;
                case ModuleType.Dralelia:
                    SelectedViewModel = DraleliaViewModel;
                    break;
                case ModuleType.Exit:
                    return;
            }

            SelectedViewModel.Load();
            SelectedViewModel.SyncWithModel();
            SelectedViewModel.Calculate();
            SelectedViewModel.Update();

            Update();
        }

        /// <summary>
        /// Builds a project from both modules' scenario managers; a manager that does not implement
        /// the expected project interface becomes null in the project. The path and clean state are
        /// copied to this instance and both modules only after the write returns, so an exception
        /// from WriteXML leaves the old path and the unsaved flag in place.
        /// </summary>
        private void SaveProject(string projectName)
        {
            Logging.Trace("Saving project file to " + projectName);

            var project = new DurabilityProject
            {
                Durability = DurabilityViewModel._scenarioManager as IDurabilityProject,
                Dralelia = DraleliaViewModel._scenarioManager as IDraleliaProject
            };

            _exportProvider.WriteXML<IProject>(projectName, project);

            ProjectPath = projectName;
            ProjectHasChanged = false;

            DraleliaViewModel.ProjectHasChanged = false;
            DraleliaViewModel.ProjectPath = projectName;

            DurabilityViewModel.ProjectHasChanged = false;
            DurabilityViewModel.ProjectPath = projectName;

            SelectedViewModel.Update();
            Update();
            Logging.Trace("Successfully saved project file to " + projectName);
        }

        /// <summary>
        /// The dialog recipient sets DialogResult and DialogFileName on this instance while the
        /// message is being sent. Cancel stops here without writing anything.
        /// </summary>
        private void SaveProjectAs()
        {
            // Open Save file
            Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.Save,
                "FENLEREN Project file (*.FENLEREN)|*.FENLEREN", ProjectTitle));
            if (DialogResult == DialogResult.Cancel) return;
            SaveProject(DialogFileName);
        }

        /// <summary>
        /// Uses the selected module's path, which the save, load and new operations here always set
        /// to the same value as ProjectPath.
        /// </summary>
        private void SaveProject()
        {
            SaveProject(SelectedViewModel.ProjectPath);
        }

        /// <summary>
        /// Both module projects come from the data provider, each call passed true. The path and
        /// unsaved flag are reset and the bindings refreshed before the modules receive their new
        /// projects.
        /// </summary>
        private void NewProject()
        {
            Logging.Trace("Creating new project");

            IProject project = null;
            project = new DurabilityProject();
            project.Durability = (IDurabilityProject)_dataProvider.GetProject<IDurabilityScenario>(true);
            project.Dralelia = (IDraleliaProject)_dataProvider.GetProject<IDraleliaScenario>(true);

            // Reset
            ProjectPath = "";
            ProjectHasChanged = false;

            DraleliaViewModel.ProjectHasChanged = false;
            DraleliaViewModel.ProjectPath = "";

            DurabilityViewModel.ProjectHasChanged = false;
            DurabilityViewModel.ProjectPath = "";

            SelectedViewModel.Update();
            Update();

            // Load project
            DurabilityViewModel.LoadProject(project.Durability);
            DraleliaViewModel.LoadProject(project.Dralelia);

            Logging.Trace("Created new project successfully");
        }

        /// <summary>
        /// Keeps reopening the open dialog until a file is read or the user cancels. A malformed
        /// XML file raises a format warning and any other exception raises an error dialog; in both
        /// cases the loop asks for a file again. Paths and flags are set only after ReadXML
        /// succeeds. The loop is left only after a successful read, and only then do the modules
        /// load the project.
        /// </summary>
        private void LoadProject()
        {
            var openSuccess = false;
            IProject project = null;

            while (!openSuccess)
            {
                // Open file
                Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.OpenFile,
                    "Durability Project file (*.FENLEREN)|*.FENLEREN", ""));

                // Check result
                if (DialogResult == DialogResult.Cancel) return;

                // A new project object is created on each attempt, so the next read starts from an
                // empty project.
                project = new DurabilityProject();

                // Try to load the xml
                try
                {
                    Logging.Trace("Loading project file " + DialogFileName);
                    _exportProvider.ReadXML<IProject>(DialogFileName, project);
                    ProjectPath = DialogFileName;
                    ProjectHasChanged = false;

                    DurabilityViewModel.ProjectHasChanged = false;

                    DraleliaViewModel.ProjectPath = DialogFileName;
                    DraleliaViewModel.ProjectHasChanged = false;

                    DurabilityViewModel.ProjectPath = DialogFileName;

                    SelectedViewModel.Update();
                    Update();

                    openSuccess = true;
                    Logging.Trace("Successfully loaded project file " + DialogFileName);
                }
                catch (System.Xml.XmlException e2)
                {
                    // XmlException is caught before the general handler, so format problems get
                    // the warning and everything else, including a missing file, gets the error.
                    Messenger.Send(new OnWarningDialogMessage(LanguageProvider.Get("ProjectFormatError"), _window));
                    Logging.Trace(e2.Message);
                }
                catch (Exception e1)
                {
                    Messenger.Send(new OnErrorDialogMessage(LanguageProvider.Get("FileNotFoundError"), _window));
                    Logging.Trace(e1.Message);
                }
            }

            if (openSuccess)
            {
                DurabilityViewModel.LoadProject(project.Durability);
                DraleliaViewModel.LoadProject(project.Dralelia);
            }
        }

        #region Implementation of ViewModelBase

        /// <summary>
        ///     Updates this instance.
        /// </summary>
        public override void Update()
        {
            // ShowDurability, ShowDralelia, ProjectTitle and Title are computed and have no
            // setters, so they refresh only through these raised changes.
            RaisePropertyChanged(nameof(SelectedViewModel));
            RaisePropertyChanged(nameof(ShowDurability));
            RaisePropertyChanged(nameof(ShowDralelia));
            RaisePropertyChanged(nameof(ProjectTitle));
            RaisePropertyChanged(nameof(ProjectPath));
            RaisePropertyChanged(nameof(ProjectHasChanged));
            RaisePropertyChanged(nameof(Title));
        }

        #endregion

        /// <summary>
        /// The Durability project may hold exactly one scenario whose head wall and anchor wall
        /// each carry exactly one load for which IsNull is true. In that case the scenario is
        /// removed before the Dralelia result is exported into the project. The project context is
        /// set only when the export leaves at least one scenario. The view always switches to the
        /// Durability module, which reloads and recalculates it.
        /// </summary>
        protected void ExportDraleliaToDurability(ExportDraleliaToDurabilityMessage message)
        {
            IDurabilityProject project =
                DurabilityViewModel._scenarioManager as IDurabilityProject;
            if (project.Scenarios.Count == 1
                && project.Scenarios[0].HeadWall.Loads.Count == 1 && project.Scenarios[0].HeadWall.Loads[0].IsNull()
                && project.Scenarios[0].AnchorWall.Loads.Count == 1 && project.Scenarios[0].AnchorWall.Loads[0].IsNull())
            {
                project.Scenarios.Clear();
            }

            message.DraleliaResult.ExportToDurability(_dataProvider,
                project);

            if (project.Scenarios.Count > 0)
            {
                DurabilityViewModel.SetProjectContext(project);
            }

            ChangeModule(new ChangeModuleMessage(ModuleType.Durability));
        }

        public virtual void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(Title));
        }

        #region Implementation of IHandleWindow

        /// <summary>
        /// OnWindowLoaded runs before the window is stored. The module calls are null-conditional
        /// because Load can run before any module is selected.
        /// </summary>
        public virtual void Load(Window window)
        {
            OnWindowLoaded();
            _window = window;

            SelectedViewModel?.Load();
            SelectedViewModel?.SyncWithModel();
            SelectedViewModel?.Update();

            RaisePropertyChanged(nameof(ShowDurability));
            RaisePropertyChanged(nameof(ShowDralelia));
        }

        /// <summary>
        ///     Gets a value indicating whether this instance can be closed.
        /// </summary>
        /// <value><c>true</c> if this instance can be closed; otherwise, <c>false</c>.</value>
        public bool CanBeClosed { get; private set; }

        /// <summary>
        /// CanBeClosed is set before anything is asked, so an unchanged project closes at once.
        /// With unsaved changes the confirmation dialog decides: Yes saves, prompting for a name
        /// when there is no path; Cancel keeps the window open; any other answer closes without
        /// saving.
        /// </summary>
        public void Close()
        {
            CanBeClosed = true;

            if (!ProjectHasChanged) return;

            // Are you sure ?
            Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskSave"), true, _window));

            // Check result
            if (DialogResult == DialogResult.Yes)
                SaveOrSaveAs();
            else if (DialogResult == DialogResult.Cancel)
                CanBeClosed = false;
        }

        /// <summary>
        /// Ctrl+Shift+S gets its own RoutedCommand for Save As, while the other four use the
        /// standard application commands and their default gestures. Each binding is registered at
        /// class level for this runtime type and is also added to the instance's CommandBindings.
        /// </summary>
        protected override void InitialiseCommandBindings()
        {
            base.InitialiseCommandBindings();

            var save = new RoutedCommand();
            save.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift));

            var saveCommandBinding = new CommandBinding(ApplicationCommands.Save, SaveExecuted);
            var saveAsCommandBinding = new CommandBinding(save, SaveAsExecuted);
            var printCommandBinding = new CommandBinding(ApplicationCommands.Print, PrintExecuted);
            var newCommandBinding = new CommandBinding(ApplicationCommands.New, NewExecuted);
            var openCommandBinding = new CommandBinding(ApplicationCommands.Open, OpenExecuted);

            CommandManager.RegisterClassCommandBinding(GetType(), saveCommandBinding);
            CommandManager.RegisterClassCommandBinding(GetType(), printCommandBinding);
            CommandManager.RegisterClassCommandBinding(GetType(), saveAsCommandBinding);
            CommandManager.RegisterClassCommandBinding(GetType(), newCommandBinding);
            CommandManager.RegisterClassCommandBinding(GetType(), openCommandBinding);
            CommandBindings.Add(saveCommandBinding);
            CommandBindings.Add(printCommandBinding);
            CommandBindings.Add(saveAsCommandBinding);
            CommandBindings.Add(newCommandBinding);
            CommandBindings.Add(openCommandBinding);
        }

        /// <summary>
        /// New, Open and Print go to the selected module's own commands rather than to NewProject
        /// or LoadProject here, so a module must be selected.
        /// </summary>
        protected void NewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SelectedViewModel.NewProjectCommand.Execute(null);
        }

        protected void SaveAsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveProjectAs();
        }

        protected void PrintExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SelectedViewModel.PrintCommand.Execute(null);
        }

        protected void OpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SelectedViewModel.LoadProjectCommand.Execute(null);
        }

        protected void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveOrSaveAs();
        }

        /// <summary>
        /// An empty or null ProjectPath, as after NewProject, sends the user to the Save As dialog.
        /// </summary>
        protected void SaveOrSaveAs()
        {
            if (!string.IsNullOrEmpty(ProjectPath))
            {
                SaveProject();
                return;
            }
            SaveProjectAs();
        }

        #endregion
    }
}
