using System.Linq;
using Business.Interfaces;
using CommonServiceLocator;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.ViewModels.Shared;
using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Loads;
using ViewModels.ViewModels.Dralelia.Project;
using ViewModels.ViewModels.Dralelia.SheetPile;
using ViewModels.ViewModels.Dralelia.Soil;
using Business.Dralelia.Interface;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// The Dralelia input tabs (project, sheet pile, soil, wave loads, soil database), driven through
    /// the container-built view models.
    /// </summary>
    public class DraleliaInputTests
    {
        private readonly UiThread _ui = new UiThread();

        private IDraleliaViewModel NewDralelia()
        {
            return _ui.Start<IDraleliaViewModel>();
        }

        [Fact]
        public void ProjectTab_PicksTypeMethodAndFactorSet_AndEditsFactorsInTheDialog()
        {
            var dralelia = NewDralelia();
            var tab = (DraleliaProjectTabViewModel)dralelia.ProjectTab;
            var scenario = tab._scenarioManager.CurrentScenario;

            _ui.Run(() => tab.ProjectType = DraleliaProjectType.AnchoredWall,
                    () => tab.CalculationMethod = DraleliaCalculationMethod.Eurocode7);
            Assert.True(scenario.HasProjectAnchor);
            Assert.True(tab.IsFactorsEnabled);

            // A2M1R1 row of Database/FENLEREN.sql: GammaPhi 1.25, GammaQ unfavourable 1.3.
            Assert.Equal("National annex", tab.SelectedFactorsApproach);
            _ui.Run(() => tab.FactorsApproachSelectedIndex = tab.FactorsApproach.IndexOf(DraleliaFactorsApproachType.A2M1R1));
            Assert.Equal(DraleliaFactorsApproachType.A2M1R1, scenario.Factors.FactorsType);
            Assert.Equal(1.25, scenario.Factors.Drained.GammaPhi);
            Assert.Equal(1.3, scenario.Factors.UnfavorableSoilLoads.GammaLoadsSoilQ);

            // The partial factors dialog edits the custom set of the scenario.
            object opened = null;
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, m => opened = m.ViewModel, keepTargetAlive: true);
            _ui.Run(() => tab.FactorsApproachSelectedIndex = tab.FactorsApproach.IndexOf(DraleliaFactorsApproachType.Custom),
                    () => tab.ShowFactorsCommand.Execute(null));
            var factors = (DraleliaFactorsViewModel)opened;
            Assert.True(factors.CanChangeFactors);
            _ui.Run(() => factors.GammaPb = "1.6");
            Assert.Equal(1.6, scenario.CustomFactor.GammaPb);
            Assert.Same(scenario.CustomFactor, scenario.Factors);
        }

        [Fact]
        public void SafetyFactorOfAScenario_IsKeptWhenAnotherScenarioIsCreated()
        {
            var dralelia = NewDralelia();
            var factors = (DraleliaFactorsViewModel)((DraleliaProjectTabViewModel)dralelia.ProjectTab).Factors;
            var first = dralelia._scenarioManager.CurrentScenario;
            _ui.Run(() => factors.ClassicalSf = "2");

            // The user creates a scenario and names it in the dialog.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, m =>
            {
                if (m.ViewModel is ScenarioViewModel<IDraleliaViewModel> named)
                {
                    named.Description = "Second";
                    named.ValidateCommand.Execute(null);
                }
            }, keepTargetAlive: true);
            _ui.Run(() => ((DraleliaViewModel)dralelia).CreateScenarioCommand.Execute(null));

            Assert.Equal(2, dralelia._scenarioManager.Scenarios.Count);
            Assert.Equal(2.0, first.Factors.ClassicalSf);
            Assert.Equal(1.5, dralelia._scenarioManager.CurrentScenario.Factors.ClassicalSf);
        }

        [Fact]
        public void CheckingTheProject_ShowsTheWallOfItsProjectType()
        {
            var dralelia = (DraleliaViewModel)NewDralelia();
            var project = (IDraleliaProject)dralelia._scenarioManager;

            // A cantilever wall has no anchor wall to show.
            dralelia.BusinessIntegrityRules.CheckProject(project);
            Assert.Equal(WallDisplayType.HeadWall, project.WallDisplayType);

            // A head wall and anchor wall project keeps the wall the user shows.
            _ui.Run(() => dralelia.ProjectTab.ProjectType = DraleliaProjectType.HeadWallAndAnchorWall,
                    () => dralelia.ChangeToAnchorWall.Execute(null));
            dralelia.BusinessIntegrityRules.CheckProject(project);
            Assert.Equal(WallDisplayType.AnchorWall, project.WallDisplayType);
        }

        [Fact]
        public void SheetPileTab_PicksSectionAndHzm_AndSetsTheSupports()
        {
            var dralelia = NewDralelia();
            _ui.Run(() => dralelia.ProjectTab.ProjectType = DraleliaProjectType.HeadWallAndAnchorWall,
                    () => dralelia.ProjectTab.DistanceBetweenWalls = "20");
            var tab = (DraleliaSheetPileTabViewModel)dralelia.SheetPileTab;
            var scenario = tab._scenarioManager.CurrentScenario;

            _ui.Run(() => tab.SelectedSheetPileTypeIndex = tab.SheetPileTypes.IndexOf(DataBaseSerieType.AZ),
                    () => tab.SelectedSheetPile = tab.SheetPiles[2]);
            Assert.Equal(tab.SheetPiles[2].Name, scenario.HeadWall.MainPicker.SheetSection.Name);
            Assert.Equal(tab.SheetPiles[2].Name, tab.SectionName);

            // HZM: a king pile combined with the section.
            _ui.Run(() => tab.SelectedSheetPileTypeIndex = tab.SheetPileTypes.IndexOf(DataBaseSerieType.HZM_AZ));
            Assert.True(tab.EnableHzmPart);
            Assert.NotEmpty(tab.HzmProfiles);
            _ui.Run(() => tab.HZMProfilesSelectedIndex = tab.HzmProfiles.Count - 1);
            Assert.Equal(tab.HzmProfiles.Last().Name, tab.SectionName);
            // HZM/AZ is listed once; a shifted sheet solution has its combination.
            Assert.Single(tab.SheetPileTypes, DataBaseSerieType.HZM_AZ);
            _ui.Run(() => tab.HzmSolutionsSelectedIndex = tab.HzmSolutions.IndexOf(HzmSolutionType.ShiftSheet4));
            Assert.Equal("HZ 880M A - 12 / 4 AZ", scenario.HeadWall.MainPicker.HzmAzCombination.Name);

            // Tie rod from -1 m on the head wall to -4 m on the anchor wall, 20 m apart, both walls
            // vertical: L = sqrt(20^2 + 3^2) = 20.22 m, alpha = atan(3 / 20) = 8.53 deg.
            _ui.Run(() => tab.TieRod.Z1 = "-1", () => tab.TieRod.Z2 = "-4");
            Assert.Equal(20.224, scenario.TieRodLength, 3);
            Assert.Equal("8.53", tab.TieRod.Alpha);

            _ui.Run(() => dralelia.ProjectTab.ProjectType = DraleliaProjectType.AnchoredWall,
                    () => tab.Anchor.Z = "-2", () => tab.Anchor.Alpha = "15", () => tab.Strut.Z = "-1.5");
            Assert.Equal(-2, scenario.Anchor.ZHeadWall);
            Assert.Equal(15, scenario.Anchor.Beta);
            Assert.Equal(-1.5, scenario.Strut.Z);
            // An anchor wall refuses a negative tie rod force.
            _ui.Run(() => dralelia.ProjectTab.ProjectType = DraleliaProjectType.AnchorWall, () => tab.AnchorTieRod.Fed = "-40");
            Assert.NotEmpty(((AnchorTieRodViewModel)tab.AnchorTieRod)["Fed"]);
        }

        [Fact]
        public void SoilTab_LayersAndGroundLevel_GiveKaKpFromTheTables()
        {
            var dralelia = (DraleliaViewModel)NewDralelia();
            var soilTab = (SoilTabViewModel)dralelia.SoilTab;
            var wall = soilTab._scenarioManager.CurrentScenario.HeadWall;
            Assert.Equal(SoiLayerType.LayerInGuideSpace, soilTab.SoilType);

            _ui.Run(() => soilTab.FrontGroundLevel.Z0 = "-3",
                    () => soilTab.FrontSoilLayerList.AddLineCommand.Execute(null));
            var layer = (SoilLayerViewModel)soilTab.FrontSoilLayerList.ItemList.Last();
            _ui.Run(() => layer.ZTop = "-3", () => layer.Gamma = "18", () => layer.GammaPrime = "10",
                    () => layer.PhiK = "30", () => layer.CK = "0", () => layer.StaticPassive.DeltaPhi = "-0.667");
            Assert.Equal(-3, wall.FrontSideProperties.Soil.GroundLevel.Z0);
            Assert.Equal(30, layer.Model.PhiK);

            // The back side takes the front's layers; it has one already, so the user confirms.
            _ui.Run(() => soilTab.BackSoilLayerList.AddLineCommand.Execute(null));
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnConfirmationDialogMessage>(this, m => soilTab.DialogResult = DialogResult.Yes, keepTargetAlive: true);
            _ui.Run(() => soilTab.ImportFromFrontCommand.Execute(null));
            Assert.Equal(new[] { 18.0 }, wall.BackSideProperties.Soil.SoilLayers.Select(x => x.Gamma));

            // The calculation asks the tables for the coefficients (classical method: design = characteristic).
            dralelia.BusinessIntegrityRules.CheckProject((IDraleliaProject)soilTab._scenarioManager);
            // Coulomb, phi 30, delta = 0.667 x 30 = 20.01 deg, vertical wall, flat ground:
            // Ka = cos^2 30 / (cos d (1 + sqrt(sin(30+d) sin 30 / cos d))^2) = 0.2973, horizontal x cos d = 0.279.
            var back = wall.BackSideProperties.Soil.SoilLayers.Single();
            Assert.Equal(0.279, back.StaticActive.KGamma, 3);
            Assert.Equal(0.279, back.StaticActiveDesign.KGamma, 3);
            // Kp = cos^2 30 / (cos d (1 - sqrt(sin(30+d) sin 30 / cos d))^2) = 6.108, horizontal x cos d = 5.739.
            Assert.Equal(5.739, back.StaticPassive.KGamma, 3);
            Assert.Equal("0.279", ((SoilLayerViewModel)soilTab.FrontSoilLayerList.ItemList.Last()).StaticActive.KGamma);

            // Head wall and anchor wall: on the anchor wall the user copies the head wall's soils.
            _ui.Run(() => dralelia.ProjectTab.ProjectType = DraleliaProjectType.HeadWallAndAnchorWall,
                    () => dralelia.ChangeToAnchorWall.Execute(null));
            Assert.True(soilTab.ShowCopyFromHeadWall);
            _ui.Run(() => soilTab.CopyFromHeadWallCommand.Execute(null));
            var anchorWall = soilTab._scenarioManager.CurrentScenario.AnchorWall;
            Assert.Equal(30, anchorWall.FrontSideProperties.Soil.SoilLayers.Single().PhiK);
            Assert.NotSame(layer.Model, anchorWall.FrontSideProperties.Soil.SoilLayers.Single());
            // phi 95 lies out of the soils' range.
            _ui.Run(() => layer.PhiK = "95");
            Assert.NotEmpty(layer[nameof(layer.PhiK)]);
        }

        [Fact]
        public void WaveLoads_HeightIsCheckedAgainstItsOwnRange()
        {
            var dralelia = NewDralelia();
            var wave = (WaveLoadsViewModel)dralelia.LoadsTab.WaveLoads;
            var waveLoads = wave._scenarioManager.CurrentScenario.HeadWall.WaveLoads;

            // Database/FENLEREN.sql: H lies in 0..20 m, T in 0..30 s; a 25 m wave is refused.
            _ui.Run(() => wave.ActivateWaveLoads = true, () => wave.H = "2", () => wave.H = "25");
            Assert.Equal(2, waveLoads.H);
            Assert.NotEmpty(wave[nameof(wave.H)]);
        }

        [Fact]
        public void SoilLayerInImperial_ShowsTheDesignCohesionInTheUnitOfTheCharacteristic()
        {
            var dralelia = (DraleliaViewModel)NewDralelia();
            var soilTab = (SoilTabViewModel)dralelia.SoilTab;
            _ui.Run(() => soilTab.FrontSoilLayerList.AddLineCommand.Execute(null));
            var layer = (SoilLayerViewModel)soilTab.FrontSoilLayerList.ItemList.Last();
            _ui.Run(() => layer.CK = "10");
            // Classical method: cd = ck.
            dralelia.BusinessIntegrityRules.CheckProject((IDraleliaProject)soilTab._scenarioManager);
            try
            {
                _ui.Run(() => dralelia.ChangeUnitSystemCommand.Execute(UnitSystem.Imperial));
                // 10 kN/m2 x 20.885 = 208.85 lbf/ft2.
                Assert.Equal("208.85", layer.CK);
                Assert.Equal(layer.CK, layer.CD);
            }
            finally
            {
                _ui.Run(() => dralelia.ChangeUnitSystemCommand.Execute(UnitSystem.Metric));
            }
        }

        [Fact]
        public void SoilDatabase_ImportsEditsExportsAndSaves()
        {
            // Saving writes the SQLite file built beside Database/FENLEREN.sql: the soils are put back after.
            var dralelia = NewDralelia();
            var provider = ServiceLocator.Current.GetInstance<ISheetPileProvider>();
            var before = provider.GetSoilsFromDatabase();
            try
            {
                var soilTab = (SoilTabViewModel)dralelia.SoilTab;
                var wall = soilTab._scenarioManager.CurrentScenario.HeadWall;
                ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, m =>
                {
                    // The user opens the dialog, takes "Silty sand" for the front side, edits
                    // "Loose sand" in the database, adds a soil of the wall to the database twice (the second
                    // time replaces the first) and validates.
                    var db = (SoilDatabaseViewModel)m.ViewModel;
                    ((dynamic)db).Load(null); // what the dialog handler does when the window opens
                    var list = db.DatabaseSoilLayerList.ItemList.Cast<SoilLayerViewModel>().ToList();
                    db.DatabaseSoilLayerList.SelectedSoilLayer = list.Single(x => x.Name == "Silty sand");
                    db.ImportFrontCommand.Execute(null);
                    list.Single(x => x.Name == "Loose sand").PhiK = "31";
                    var own = (SoilLayerViewModel)db.FrontSoilLayerList.ItemList.Last();
                    own.Name = "Quay fill";
                    db.FrontSoilLayerList.SelectedSoilLayer = own;
                    db.ExportFrontCommand.Execute(null);
                    db.ExportFrontCommand.Execute(null);
                    db.ValidateCommand.Execute(null);
                }, keepTargetAlive: true);
                _ui.Run(() => soilTab.ShowSoilDatabaseCommand.Execute(null));

                Assert.Equal(25, wall.FrontSideProperties.Soil.SoilLayers.Single(x => x.Name == "Quay fill").PhiK);
                var saved = provider.GetSoilsFromDatabase().SoilLayers;
                Assert.Equal(31, saved.Single(x => x.Name == "Loose sand").PhiK);
                Assert.Equal(25, saved.Single(x => x.Name == "Quay fill").PhiK);
                Assert.Equal(5, saved.Count);
            }
            finally
            {
                provider.SaveIntoDatabase(before);
            }
        }
    }
}
