/*
 * Drives the program the way a user would, through the home view model that the bootstrap builds,
 * and checks undo and redo, language, unit system, the about window, the document folders and
 * printing. Each user action runs inside the UiThread's Run, so any background calculation it
 * starts, and the work that calculation hands back, has finished before the asserts read the view
 * models. Dialogs are watched by registering for OnOpenDialogMessage on the messenger that
 * ServiceLocator returns. The print tests also hand the opened view model to Load, as the
 * program's dialog handler does. Language and unit system are settings shared beyond one test, so
 * the tests that change them set them back in finally.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using Common;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels;
using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Shared;
using ViewModels.ViewModels.Dralelia.Soil;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Durability.Shared.Print;
using ViewModels.ViewModels.Shared;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// Undo / redo, language, unit system, about window, documents and print, reached from
    /// the home window that the program's start builds.
    /// </summary>
    public class SharedSettingsTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// UiThread and its own queue of posted work.
        /// </summary>
        private readonly UiThread _ui = new UiThread();

        private HomeViewModel Start()
        {
            // Run takes an Action, so the result comes out through this captured local.
            HomeViewModel home = null;
            // The bootstrap is built inside Run, so calculations that its construction starts have
            // ended before the home view model is returned.
            _ui.Run(() => home = new TBootStrap.Bootstrap().HomeViewModel);
            return home;
        }

        /// <summary>
        /// What the program's dialog handler does on opening a window: gives it to its view model
        /// (Load takes a WPF window, which the tests don't reference).
        /// </summary>
        private static void Load(IHandleWindow viewModel)
        {
            // Invoking the interface's MethodInfo runs the view model's own implementation; null
            // stands where the window would go.
            typeof(IHandleWindow).GetMethod("Load").Invoke(viewModel, new object[] { null });
        }

        private DurabilityViewModel StartDurability()
        {
            return (DurabilityViewModel)Start().MainViewmodel.DurabilityViewModel;
        }

        [Fact]
        public void DurabilityEdit_IsUndoneAndRedone()
        {
            var durability = StartDurability();
            var partialSafety = durability.SheetPileTabViewModel.PartialSafety;
            var before = partialSafety.YM0;

            // The setter runs inside Run so that the edit, and the undo entry it records, are
            // complete before the value is read. The value reads back formatted with two decimals.
            _ui.Run(() => partialSafety.YM0 = "1.1");
            Assert.Equal("1.10", partialSafety.YM0);

            // Undo must bring back the exact text captured before the edit, and redo must give the
            // formatted value again.
            _ui.Run(() => durability.HandleUndo.Execute(null));
            Assert.Equal(before, partialSafety.YM0);
            _ui.Run(() => durability.HandleRedo.Execute(null));
            Assert.Equal("1.10", partialSafety.YM0);
        }

        [Fact]
        public void ChangeLanguage_ShowsTheTextsOfTheChosenLanguageAndKeepsIt()
        {
            var home = Start();
            var durability = (DurabilityViewModel)home.MainViewmodel.DurabilityViewModel;
            try
            {
                // SelectedLanguageIndex takes an index into Languages, so the entry is looked up
                // by its First text.
                home.SelectedLanguageIndex = home.Languages.FindIndex(x => x.First == "Français");
                Assert.Equal("Créer un scénario", durability.ScenarioViewModel.Title);
                // The configuration keeps the culture code, not the display name that was chosen.
                Assert.Equal("fr-FR", ConfigurationHandler.GetLanguage());

                // The language is switched a second time, through the Durability command, to check
                // that the command, the stored setting and the IsCurrent flag agree.
                durability.ChangeLanguageCommand.Execute(durability.Languages.Single(x => x.Name == "English"));
                Assert.Equal("Create scenario", durability.ScenarioViewModel.Title);
                Assert.Equal("en-US", ConfigurationHandler.GetLanguage());
                Assert.Equal("en-US", durability.Languages.Single(x => x.IsCurrent).Code);
            }
            finally
            {
                // English is set back so that later tests that check English texts (the "About"
                // title and the print note) still find them.
                LanguageProvider.ChangeLanguage("en-US");
            }
        }

        [Fact]
        public void ChangeUnitSystem_ShowsLengthsInFeetAndKeepsIt()
        {
            var main = Start().MainViewmodel;
            var durability = (DurabilityViewModel)main.DurabilityViewModel;
            var geometry = durability.SheetPileTabViewModel.SheetPileGeometry;
            // Collects the names of every property the shared UnitHandler raises during the
            // switch.
            var raised = new List<string>();
            PropertyChangedEventHandler onRaised = (s, e) => raised.Add(e.PropertyName);
            // UnitHandler.Instance outlives the test, so this handler is removed in finally.
            UnitHandler.Instance.PropertyChanged += onRaised;
            try
            {
                // The value is entered in metres first; the two actions in one Run each wait for
                // their own calculations before the next starts.
                _ui.Run(() => geometry.ZTopSheetPile = "10",
                        () => durability.ChangeUnitSystemCommand.Execute(UnitSystem.Imperial));

                // 10 m / 0.3048 m/ft = 32.81 ft.
                Assert.Equal("32.81", geometry.ZTopSheetPile);
                // Every unit label of the shared handler is raised, so the bound labels show the new unit.
                Assert.Empty(typeof(UnitHandler).GetProperties().Where(p => p.DeclaringType == typeof(UnitHandler) && p.PropertyType == typeof(string))
                                                .Select(p => p.Name).Except(raised));
                // A combined label reads the imperial half of its name once the system is
                // Imperial.
                Assert.Equal("kips*ft²/ft", UnitHandler.Instance.KiloNewtonM2PerMeterOrKipsFt2PerFeet);
                Assert.False(durability.IsMetric);
                Assert.Equal(UnitSystem.Imperial, ConfigurationHandler.GetUnitSystem());
                // The footnote telling of it shows in the Durability module only.
                Assert.NotEqual("", durability.FootNotesViewModel.Warning);
                // The Dralelia module shows no unit footnote, so its warning stays empty.
                Assert.Equal("", ((DraleliaViewModel)main.DraleliaViewModel).FootNotesViewModel.Warning);
            }
            finally
            {
                UnitHandler.Instance.PropertyChanged -= onRaised;
                // Switching back to Metric undoes the setting that the configuration stored, so
                // later tests start in metres.
                _ui.Run(() => durability.ChangeUnitSystemCommand.Execute(UnitSystem.Metric));
            }
        }

        [Fact]
        public void AboutWindow_ShowsTheConfiguredVersions()
        {
            var durability = StartDurability();
            OnOpenDialogMessage opened = null;
            // keepTargetAlive keeps the closure referenced, because Run forces a garbage
            // collection that would otherwise drop a weakly held handler.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, x => opened = x, keepTargetAlive: true);

            durability.ShowAboutWindowCommand.Execute(null);

            var about = Assert.IsType<AboutWindowViewModel>(opened.ViewModel);
            // The expected versions come from the test's own app settings, the same source the
            // about window reads.
            Assert.Equal(ConfigurationManager.AppSettings["DurabilityVersion"], about.DurabilityVersion);
            Assert.Equal(ConfigurationManager.AppSettings["DraleliaVersion"], about.DraleliaVersion);
            Assert.Equal("About", about.Title);
        }

        [Fact]
        public void ManualsExamplesAndEPDDocuments_AreInTheFoldersTheCommandsOpen()
        {
            // The program is built as in the other tests; only its setup matters here, not the
            // returned view model.
            Start();
            // OpenManual and ShowEPDDocument start a viewer on these full paths under the working
            // folder; the test reads the same paths instead of opening a viewer.
            var manuals = new[] { Constants.DurabilityUserManual, Constants.DurabilityTechnicalManual, Constants.DurabilityExamples,
                                  Constants.DraleliaUserManual, Constants.DraleliaTechnicalManual, Constants.DraleliaExamples };
            // Each configured language has its own manuals folder, named by the language's First
            // text.
            foreach (var language in ConfigurationHandler.Languages)
            {
                foreach (var manual in manuals)
                {
                    // The message names the language and file, so a failure shows which path is
                    // missing.
                    Assert.True(File.Exists(Path.GetFullPath(Path.Combine("Manuals", language.First, manual))), language.First + "/" + manual);
                }
            }

            foreach (var document in new[] { Constants.SteelSheetPilesDocument, Constants.EPDEcoSheetPileDocument, Constants.EPDEcoSheetPilePlusDocument })
            {
                // The EPD documents sit in a single folder that is not split by language.
                Assert.True(File.Exists(Path.GetFullPath(Path.Combine("EPD", document))), document);
            }
        }

        [Fact]
        public void DurabilityPrint_HandsTheResultsOfTheProjectToThePrint()
        {
            var durability = StartDurability();
            // The Durability module is loaded, the first load's MEd is set to 300 and YM0 to 1.1,
            // each step completing before the next.
            _ui.Run(() => durability.OnLoadedCommand.Execute(null),
                    () => ((dynamic)durability.SheetPileTabViewModel.Loads).ItemList[0].MEd = "300",
                    () => durability.SheetPileTabViewModel.PartialSafety.YM0 = "1.1");
            OnOpenDialogMessage opened = null;
            // Load is called at once, as on a real window opening, so the print view model
            // prepares its results before the asserts.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, x => { opened = x; Load(x.ViewModel); }, keepTargetAlive: true);

            _ui.Run(() => durability.PrintCommand.Execute(null));

            var print = Assert.IsType<DurabilityPrintViewModel>(opened.ViewModel);
            var printed = (DurabilityViewModel)print.HeadWallPrintHandler.DurabilityViewModelToPrint;
            // The print works on its own Durability view model, not the one on screen.
            Assert.NotSame(durability, printed);
            Assert.True(printed.IsCalculationFinished);
            // AZ 18-700 S 240 GP: Mc,Rd = Wpl fy / gammaM0 = 2135 cm3/m x 240 MPa / 1.1 = 465.8 kNm/m
            var result = printed.ResultsTabViewModel.LoadResults.Single();
            // The result is shown rounded to a whole number, so 465.8 reads "466".
            Assert.Equal("466", result.McRd);

            _ui.Run(() => print.HeadWallPrintHandler.PrintsDetailedResults = false);
            // Turning off detailed results clears IsToPrint on the results already computed.
            Assert.False(result.IsToPrint);
        }

        [Fact]
        public void DraleliaPrintWizard_RecalculatesEveryScenarioForThePrint()
        {
            var dralelia = (DraleliaViewModel)Start().MainViewmodel.DraleliaViewModel;
            OnOpenDialogMessage opened = null;
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, x => { opened = x; Load(x.ViewModel); }, keepTargetAlive: true);

            // A new project has no soil: its scenario can't be printed.
            _ui.Run(() => dralelia.PrintCommand.Execute(null));
            var wizard = Assert.IsType<DraleliaPrintWizardViewModel>(opened.ViewModel);
            // A new project holds exactly one scenario.
            var scenario = (DraleliaPrintScenarioHandlerViewModel)Assert.Single(wizard.Scenarios);
            Assert.True(wizard.CalculationFinished);
            Assert.False(scenario.Print);
            Assert.Equal("Invalid scenario to print.", scenario.PrintingNote);

            var soil = (SoilTabViewModel)dralelia.SoilTab;
            // Classical method with 4 m between the back ground (0) and the front ground (-4).
            _ui.Run(() => dralelia.ProjectTab.CalculationMethod = DraleliaCalculationMethod.ClassicalMethod,
                    () => soil.SoilType = SoiLayerType.LayerBehindGuideSpace,
                    () => soil.BackGroundLevel.Z0 = "0",
                    () => soil.FrontGroundLevel.Z0 = "-4");
            // The Sand helper is given each side's layer list and that side's ground level.
            DraleliaCalculationTests.Sand(_ui, soil.BackSoilLayerList, "0");
            DraleliaCalculationTests.Sand(_ui, soil.FrontSoilLayerList, "-4");
            _ui.Run(() => dralelia.PrintCommand.Execute(null));
            // The wizard variable is not read again from opened; its Scenarios list is read again
            // after the second print.
            scenario = (DraleliaPrintScenarioHandlerViewModel)Assert.Single(wizard.Scenarios);
            Assert.True(wizard.CalculationFinished);
            Assert.True(scenario.Print);

            // The print shows what the module computes on screen for the same input.
            _ui.Run(() => dralelia.LaunchCalculation());
            // Each result is reduced to its error and F0 text, so the comparison covers both the
            // outcome and the equilibrium value, in order.
            Assert.Equal(dralelia.ResultTab.DraleliaResult.Results.Select(x => x.Error + " " + x.GlobalEquilibriumResults.F0),
                         scenario.HeadWallDraleliaViewModelToPrint.ResultTab.DraleliaResult.Results.Select(x => x.Error + " " + x.GlobalEquilibriumResults.F0));
        }
    }
}
