/*
 * Tests the start and the project and scenario commands of both modules end to end, through the
 * view models a real Bootstrap builds. Start builds the program through _ui, registers messenger
 * handlers that answer the file, confirmation and scenario dialogs from the _fileAnswer,
 * _confirmAnswer and _scenarioName fields, and accepts the home window. Each test sets those
 * fields before the command that raises the dialog, and reads _asked and _warning afterwards.
 * Saved projects go to a per-test temporary folder, which Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using Business.Interfaces;
using Business.Shared;
using Common.Enums;
using Common.Language;
using Common.Messages;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels;
using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Soil;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Durability.EPD;
using ViewModels.ViewModels.Shared;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// The start, and the project and scenario commands of both modules, driven through
    /// the view models the Bootstrap builds, with the dialogs answered as the user would.
    /// </summary>
    public class SharedProjectTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder; the "N"
        /// format gives the Guid as 32 hex digits with no hyphens.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "fenleren-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by Start, after the Bootstrap is constructed.
        /// </summary>
        private IMessenger _messenger;

        /// <summary>File name the next file dialog answers with; null answers Cancel.</summary>
        private string _fileAnswer;

        /// <summary>Answer to the next confirmation.</summary>
        private DialogResult _confirmAnswer = DialogResult.Yes;

        /// <summary>Name typed in the next scenario dialog.</summary>
        private string _scenarioName;

        /// <summary>
        /// The last warning raised; the Open test reads its Message after a bad file.
        /// </summary>
        private OnWarningDialogMessage _warning;

        /// <summary>
        /// The last confirmation raised. The tests assert it is not null to prove that the question
        /// was asked.
        /// </summary>
        private OnConfirmationDialogMessage _asked;

        /// <summary>
        /// Assigned inside the _ui.Run lambda so that the view model built there can be read after
        /// Run returns.
        /// </summary>
        private HomeViewModel _home;

        /// <summary>
        /// Set only by the handler that the start test registers.
        /// </summary>
        private OnOpenDialogMessage _opened;

        private readonly UiThread _ui = new UiThread();

        public SharedProjectTests()
        {
            // Created before any test writes a project file into it.
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the project files the tests saved.
            Directory.Delete(_folder, true);
        }

        /// <summary>Runs a command as a click does, then waits for the calculations it started.</summary>
        private void Click(ICommand command, object parameter = null)
        {
            // The parameter is passed through, which lets ChangeScenarioCommand receive the
            // scenario to switch to.
            _ui.Run(() => command.Execute(parameter));
        }

        /// <summary>
        /// Starts the program and accepts the home window; the messenger answers the dialogs.
        /// </summary>
        private MainViewModel Start()
        {
            _ui.Run(() => _home = new TBootStrap.Bootstrap().HomeViewModel);
            var home = _home;
            // Read after the Bootstrap is constructed, so the handlers below go to the messenger
            // the program uses. A second call to Start registers them again on the messenger read
            // at that time.
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            // The file answer is used once and reset to null, so a second file dialog in the same
            // command is cancelled. The Open test relies on this: after the format warning the
            // dialog opens again and gets Cancel.
            _messenger.Register<OnOpenFileDialogMessage>(this, x =>
            {
                x.ViewModel.DialogFileName = _fileAnswer;
                x.ViewModel.DialogResult = _fileAnswer == null ? DialogResult.Cancel : DialogResult.Yes;
                _fileAnswer = null;
            }, keepTargetAlive: true);
            // Unlike the file answer, _confirmAnswer is not reset, so it keeps applying until a
            // test changes it.
            _messenger.Register<OnConfirmationDialogMessage>(this, x =>
            {
                _asked = x;
                x.ViewModel.DialogResult = _confirmAnswer;
            }, keepTargetAlive: true);
            // keepTargetAlive holds the lambdas strongly, because MvvmLight otherwise keeps only
            // weak references to registered actions.
            _messenger.Register<OnWarningDialogMessage>(this, x => _warning = x, keepTargetAlive: true);
            // Only the two scenario dialog types are answered; any other opened view model, such
            // as the main window, passes through.
            _messenger.Register<OnOpenDialogMessage>(this, x =>
            {
                // The scenario dialog: the user types a name and clicks OK.
                if (x.ViewModel is IScenarioViewModel<IDurabilityViewModel> durabilityDialog)
                {
                    durabilityDialog.Description = _scenarioName;
                    durabilityDialog.ValidateCommand.Execute(null);
                }
                else if (x.ViewModel is IScenarioViewModel<IDraleliaViewModel> draleliaDialog)
                {
                    draleliaDialog.Description = _scenarioName;
                    draleliaDialog.ValidateCommand.Execute(null);
                }
            }, keepTargetAlive: true);
            Click(home.AcceptCommand);
            return (MainViewModel)home.MainViewmodel;
        }

        [Fact]
        public void Start_AcceptOpensTheMainWindowOnTheChosenModule()
        {
            // Started from a shortcut whose working folder is not the program's: the sheet piles still load.
            var workingFolder = Environment.CurrentDirectory;
            // The current directory is process-wide, so the Bootstrap is built while it points at
            // the empty temporary folder.
            Environment.CurrentDirectory = _folder;
            TBootStrap.Bootstrap bootstrap;
            try
            {
                bootstrap = new TBootStrap.Bootstrap();
                // A sheet pile is looked up by name to show that the data loaded without the
                // program's folder being current.
                Assert.NotNull(ServiceLocator.Current.GetInstance<ISheetPileProvider>().GetSheetPile("AZ 18-700"));
            }
            finally
            {
                // Restored even if the lookup throws, so tests run after this one see the original
                // directory.
                Environment.CurrentDirectory = workingFolder;
            }
            var home = bootstrap.HomeViewModel;
            Assert.NotNull(home.MainViewmodel.DurabilityViewModel);
            Assert.NotNull(home.MainViewmodel.DraleliaViewModel);

            // Registered after the Bootstrap so it catches the main window that AcceptCommand
            // opens.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, x => _opened = x, keepTargetAlive: true);

            home.SelectModuleCommand.Execute(home.MainViewmodel.DraleliaViewModel);
            // The index is found by display name in Languages, not hard-coded.
            home.SelectedLanguageIndex = home.Languages.FindIndex(x => x.First == "Français");
            try
            {
                home.AcceptCommand.Execute(null);
                Assert.Equal("fr-FR", LanguageProvider.GetCurrentLanguage());
            }
            finally
            {
                // The language is reset to English even when the assert fails, because other tests
                // compare English texts such as the file format warning.
                LanguageProvider.ChangeLanguage("en-US");
            }

            var main = Assert.IsType<MainViewModel>(_opened.ViewModel);
            // The opened window is the same instance the locator returns for IMainViewModel.
            Assert.Same(ServiceLocator.Current.GetInstance<IMainViewModel>(), main);
            Assert.Same(main.DraleliaViewModel, main.SelectedViewModel);
            Assert.True(main.ShowDralelia);
            // StartsWith, because the title can go on after the version.
            Assert.StartsWith("Dralelia v1.0.0", main.Title);
        }

        [Fact]
        public void NewProject_DropsTheEditsOfBothModules()
        {
            var main = Start();
            var durability = (DurabilityViewModel)main.DurabilityViewModel;
            var dralelia = (DraleliaViewModel)main.DraleliaViewModel;
            _scenarioName = "Berth 4";
            Click(durability.CreateScenarioCommand);
            _ui.Run(() => dralelia.ProjectTab.Description = "Quay wall");
            // The edits in both modules mark the project as changed, which makes NewProjectCommand
            // ask about saving.
            _ui.Run(() => durability.SheetPileTabViewModel.ServiceLife.Duration = "75");

            // The edit marks the project changed: the user is asked to save it, and says No.
            _confirmAnswer = DialogResult.No;
            Click(durability.NewProjectCommand);

            Assert.NotNull(_asked);

            // After the reset only one scenario is left, so the created "Berth 4" scenario is
            // gone.
            Assert.Single(durability._scenarioManager.Scenarios);
            Assert.NotEqual("Berth 4", durability.ScenarioTitle);
            Assert.NotEqual("Quay wall", dralelia.ProjectTab.Description);
            // A new project has an empty path rather than null.
            Assert.Equal("", main.ProjectPath);
        }

        [Fact]
        public void SaveAsThenSave_WritesBothModulesScenarios()
        {
            var main = Start();
            var durability = (DurabilityViewModel)main.DurabilityViewModel;
            var dralelia = (DraleliaViewModel)main.DraleliaViewModel;
            _scenarioName = "Berth 4";
            Click(durability.CreateScenarioCommand);
            _scenarioName = "Lock head";
            Click(dralelia.CreateScenarioCommand);
            var file = Path.Combine(_folder, "quay.FENLEREN");

            _fileAnswer = file;
            Click(durability.SaveProjectAsCommand);
            Assert.Equal(file, durability.ProjectPath);
            // Skip(1) drops the first scenario, which the project already has before any scenario
            // is created; only the created one is compared.
            Assert.Equal(new[] { "Berth 4" }, ScenarioNames(file, "DurabilityProject").Skip(1));
            Assert.Equal(new[] { "Lock head" }, ScenarioNames(file, "DraleliaProject").Skip(1));

            // Save is offered once an edit changed the project, and writes to the same file.
            Assert.False(dralelia.SaveProjectCommand.CanExecute(null));
            _ui.Run(() => dralelia.ScenarioTitle = "Lock head, stage 2");
            Click(((SoilTabViewModel)dralelia.SoilTab).FrontSoilLayerList.AddLineCommand);
            Assert.True(dralelia.SaveProjectCommand.CanExecute(null));
            Click(dralelia.SaveProjectCommand);
            Assert.Equal(new[] { "Lock head, stage 2" }, ScenarioNames(file, "DraleliaProject").Skip(1));
            // The saved Dralelia part holds a single SoilLayers element.
            Assert.Single(XDocument.Load(file).Descendants("DraleliaProject").Descendants("SoilLayers"));
        }

        private static string[] ScenarioNames(string file, string module)
        {
            // The module element must exist under the root, or Element returns null and Elements
            // throws. A Scenario without a Description attribute gives null, because of the
            // explicit string cast.
            return XDocument.Load(file).Root.Element(module).Elements("Scenario").Select(x => (string)x.Attribute("Description")).ToArray();
        }

        [Fact]
        public void Open_GivesBackEveryValue_AndAMalformedFileIsRefused()
        {
            var main = Start();
            var durability = (DurabilityViewModel)main.DurabilityViewModel;
            var dralelia = (DraleliaViewModel)main.DraleliaViewModel;
            _scenarioName = "Berth 4";
            Click(durability.CreateScenarioCommand);
            _ui.Run(() => durability.SheetPileTabViewModel.PersonnalNotes = "Tidal zone");
            _ui.Run(() => durability.SheetPileTabViewModel.ServiceLife.Duration = "75");
            Click(((EPDTabViewModel)durability.EPDTabViewModel).AddScenarioCommand);
            // Set on the model directly, so the retained flag reaches the file through the EPD
            // scenario itself.
            durability.CurrentScenario.EPDScenarios[0].IsRetained = true;
            _ui.Run(() => dralelia.ProjectTab.Description = "Quay wall");
            var layers = ((SoilTabViewModel)dralelia.SoilTab).FrontSoilLayerList;
            Click(layers.AddLineCommand);
            // Counted after the added line, so the count covers the default layers plus the new
            // one.
            var layerCount = layers.ItemList.Count;
            var file = Path.Combine(_folder, "quay.FENLEREN");
            _fileAnswer = file;
            Click(durability.SaveProjectAsCommand);

            // The program started again, a value edited, then the file opened without saving.
            main = Start();
            durability = (DurabilityViewModel)main.DurabilityViewModel;
            dralelia = (DraleliaViewModel)main.DraleliaViewModel;
            // This edit makes the loaded project count as changed, so LoadProjectCommand first
            // asks about saving, and the No below skips the save.
            _ui.Run(() => durability.SheetPileTabViewModel.ServiceLife.Duration = "100");
            _confirmAnswer = DialogResult.No;
            _fileAnswer = file;
            Click(durability.LoadProjectCommand);

            Assert.Equal(file, main.ProjectPath);
            // The title takes the file name without its extension, "quay".
            Assert.Equal("Durability v1.0.0 - quay", main.Title);
            // Two scenarios: the first one and "Berth 4", which is at index 1.
            Assert.Equal(2, durability._scenarioManager.Scenarios.Count);
            Click(durability.ChangeScenarioCommand, durability._scenarioManager.Scenarios[1]);
            Assert.Equal("Berth 4", durability.ScenarioTitle);
            Assert.Equal("Tidal zone", durability.SheetPileTabViewModel.PersonnalNotes);
            Assert.True(durability.CurrentScenario.EPDScenarios[0].IsRetained);
            // The Duration text "75" comes back as the number 75 on the scenario.
            Assert.Equal(75, durability.CurrentScenario.ServiceLife);
            Assert.Equal("Quay wall", dralelia.ProjectTab.Description);
            // The soil tab is switched to before its layer list is counted.
            Click(dralelia.SwitchToSoil);
            Assert.Equal(layerCount, ((SoilTabViewModel)dralelia.SoilTab).FrontSoilLayerList.ItemList.Count);

            // A cut-off file: the format warning, the dialog again (cancelled), the project kept.
            var bad = Path.Combine(_folder, "bad.FENLEREN");
            // Keeping only the first 200 characters cuts the XML off, so the file cannot be read
            // as a project.
            File.WriteAllText(bad, File.ReadAllText(file).Substring(0, 200));
            _fileAnswer = bad;
            Click(durability.LoadProjectCommand);

            Assert.Equal("The file is not a valid project file.", _warning.Message);
            // The refused load leaves the path, the scenario and the Dralelia description from
            // quay unchanged.
            Assert.Equal(file, main.ProjectPath);
            Assert.Equal("Berth 4", durability.ScenarioTitle);
            Assert.Equal("Quay wall", dralelia.ProjectTab.Description);
        }

        [Fact]
        public void Scenarios_CreateCopyDeleteSwitch_InDurability()
        {
            var durability = (DurabilityViewModel)Start().DurabilityViewModel;
            var tab = durability.SheetPileTabViewModel;
            // The notes are read and set through delegates so that one routine can check either
            // module's own field.
            CreateCopyDeleteSwitch(durability, x => tab.PersonnalNotes = x, () => tab.PersonnalNotes);
        }

        [Fact]
        public void Scenarios_CreateCopyDeleteSwitch_InDralelia()
        {
            var dralelia = (DraleliaViewModel)Start().DraleliaViewModel;
            var tab = dralelia.ProjectTab;
            CreateCopyDeleteSwitch(dralelia, x => tab.Description = x, () => tab.Description);
        }

        /// <summary>
        /// First scenario A; B created and given notes; C copied from B; previous, next; C deleted
        /// after No then Yes, which leaves A current; B picked from the list.
        /// </summary>
        private void CreateCopyDeleteSwitch<TScenario, TMain>(ParentMainModuleViewModel<TScenario, TMain> module, Action<string> setNotes, Func<string> notes)
            where TScenario : class, IScenario where TMain : IParentMainModuleViewModel
        {
            // Kept to check that deleting C makes this first scenario current again.
            var first = module.CurrentScenario;
            _scenarioName = "B";
            Click(module.CreateScenarioCommand);
            Assert.Equal("B", module.ScenarioTitle);
            _ui.Run(() => setNotes("Tidal zone"));
            _scenarioName = "C";
            // The copy is made from B, the current scenario, so C starts with B's notes.
            Click(module.CopyScenarioCommand);
            Assert.Equal(new[] { first.Description, "B", "C" }, module._scenarioManager.Scenarios.Select(x => x.Description));
            // The index is zero-based: A is 0, B is 1 and the new C is 2.
            Assert.Equal(2, module.CurrentScenarioIndex);
            Assert.Equal("Tidal zone", notes());

            Click(module.ChangeToPreviewScenarioCommand);
            Assert.Equal("B", module.ScenarioTitle);
            Click(module.ChangeToNextScenarioCommand);
            Assert.Equal("C", module.ScenarioTitle);
            // C is last, so the next command is disabled.
            Assert.False(module.ChangeToNextScenarioCommand.CanExecute(null));

            _confirmAnswer = DialogResult.No;
            Click(module.DeleteScenarioCommand);
            // Answering No leaves all three scenarios in place.
            Assert.Equal(3, module._scenarioManager.Scenarios.Count);
            _confirmAnswer = DialogResult.Yes;
            Click(module.DeleteScenarioCommand);
            Assert.Equal(new[] { first.Description, "B" }, module._scenarioManager.Scenarios.Select(x => x.Description));
            // After C is deleted, the first scenario becomes current rather than B.
            Assert.Same(first, module.CurrentScenario);
            // A never had notes, so its field reads as empty.
            Assert.Equal("", notes());

            // Entry 1 of the list is B, so its notes come back.
            Click(module.ChangeScenarioCommand, module.ScenarioListViewModel[1].Scenario);
            Assert.Equal("B", module.ScenarioTitle);
            Assert.Equal("Tidal zone", notes());
        }
    }
}
