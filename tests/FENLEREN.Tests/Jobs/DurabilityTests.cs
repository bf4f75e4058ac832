using System;
using System.Linq;
using Common.Enums;
using Common.Extensions;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Durability.Charts;
using ViewModels.ViewModels.Durability.Corrosion;
using ViewModels.ViewModels.Durability.Corrosion.Data;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.SheetPile;
using ViewModels.ViewModels.Durability.Summary;
using ViewModels.ViewModels.Durability.Synthesis;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// The Durability module's sheet pile, results, corrosion, charts, summary and
    /// synthesis tabs, and the anchor wall, driven through the container-built view models.
    /// </summary>
    public class DurabilityTests
    {
        private readonly DurabilityViewModel _durability;
        private readonly UiThread _ui = new UiThread();

        public DurabilityTests()
        {
            _durability = (DurabilityViewModel)_ui.Start<IDurabilityViewModel>();
            // What the view's Loaded events do: the module checks and computes, the picker fills its lists.
            _ui.Run(() => _durability.OnLoadedCommand.Execute(null));
            _durability.SheetPileTabViewModel.SheetPilePicker.Update();
        }

        private dynamic FirstLoad => ((dynamic)_durability.SheetPileTabViewModel.Loads).ItemList[0];

        /// <summary>A moment at the top of the default wall (AZ 18-700, S 240 GP, no corrosion).</summary>
        private void EnterMoment(string mEd)
        {
            _ui.Run(() => FirstLoad.MEd = mEd);
        }

        private void Answer(DialogResult answer)
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnConfirmationDialogMessage>(this, m => m.ViewModel.DialogResult = answer, keepTargetAlive: true);
        }

        [Fact]
        public void PickSheetPile_ShowsItsProperties()
        {
            var picker = _durability.SheetPileTabViewModel.SheetPilePicker;
            _ui.Run(() => picker.SelectedSheetPileTypeIndex = picker.SheetPileTypes.IndexOf(DataBaseSerieType.AU));
            picker.Update();
            Assert.All(picker.SheetPiles, x => Assert.StartsWith("AU", x.Name));

            _ui.Run(() => picker.SelectedSheetPileIndex = picker.SheetPiles.FindIndex(x => x.Name == "AU 18"));
            _ui.Run(() => picker.SelectedSteelGradeIndex = picker.SteelGrades.FindIndex(x => x.Name == "S 355 GP"));
            Assert.Equal("AU 18", picker.SheetSectionName);
            // EI = 210 GPa x 39300 cm4/m = 82,530 kNm2/m; the sort criteria read as texts
            Assert.Equal(82530.ToString("N2"), _durability.SheetPileTabViewModel.SheetPile.EI);
            Assert.DoesNotContain(((MainSheetPilePickerViewModel)picker).SortCriterias, x => x.StartsWith("KEY:"));
            // epsilon = sqrt(235 / 355) = 0.814; b / tf / epsilon = 371 / 10.5 / 0.814 = 43.4 > 37.49: class 3 (U pile)
            Assert.Equal(0.814.ToString("N3"), picker.Epsilon);
            Assert.Equal("3", picker.IniClass);
        }

        [Fact]
        public void FilterOnFlangeThickness_KeepsThickerSections()
        {
            var picker = _durability.SheetPileTabViewModel.SheetPilePicker;
            var filter = picker.FilterViewModel;
            Assert.True(picker.EnableFilter);
            _ui.Run(() => filter.FilterTf = "10");
            _ui.Run(() => filter.FilterOnTf = true);
            picker.Update();
            // AZ tf: 18-800 8.5, 18-700 9, 26-700 12.2, 36-700N 15 mm
            Assert.Equal(new[] { "AZ 26-700", "AZ 36-700N" }, picker.SheetPiles.Select(x => x.Name).OrderBy(x => x));
        }

        [Fact]
        public void SheetPileCheck_GivesTheUtilisationOnTheResultsTab()
        {
            EnterMoment("300");
            _ui.Run(() => _durability.SheetPileTabViewModel.PartialSafety.YM0 = "1.1");
            var result = _durability.ResultsTabViewModel.LoadResults.Single();
            // AZ 18-700 S 240 GP is class 2: Mc,Rd = Wpl fy / gammaM0 = 2135 cm3/m x 240 MPa / 1.1 = 465.8 kNm/m
            Assert.Equal("466", result.McRd);
            Assert.Equal(300 / 465.8, result.Sf, 3);
        }

        [Fact]
        public void BucklingLengthWizard_GivesTheLoadsItsLength()
        {
            dynamic wizard = null;
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnOpenDialogMessage>(this, m => wizard = m.ViewModel, keepTargetAlive: true);
            _ui.Run(() => _durability.SheetPileTabViewModel.SheetPileGeometry.IsBucklingCommon = false);
            _ui.Run(() => ((SheetPileGeometryViewModel)_durability.SheetPileTabViewModel.SheetPileGeometry).ShowBucklingLengthWizardCommand.Execute(null));
            // In the wizard the user adds a range from -5 to 0 with 8 m, then applies it.
            _ui.Run(() => wizard.AddLineCommand.Execute(null));
            var line = wizard.ItemList[0];
            _ui.Run(() => line.ZTop = "0", () => line.ZBottom = "-5", () => line.BucklingLength = "8");
            _ui.Run(() => wizard.SynchronizeAllCommand.Execute(null));
            Assert.Equal(8.ToString("N2"), FirstLoad.BucklingLength);

            // A second range; the view models are rebuilt from the model, as opening a project does, and the first range is removed.
            _ui.Run(() => wizard.AddLineCommand.Execute(null));
            _ui.Run(() => wizard.ItemList[1].ZTop = "-5", () => wizard.ItemList[1].ZBottom = "-8");
            _ui.Run(() => _durability.SyncWithModel());
            _ui.Run(() => wizard.RemoveLineCommand.Execute(wizard.ItemList[0].Number));
            var lines = _durability._scenarioManager.CurrentScenario.HeadWall.BucklingLengthLines;
            Assert.Equal(-5, Assert.Single(lines).ZTop);
            Assert.Equal(1, wizard.ItemList[0].Number);
        }

        [Fact]
        public void ChangeDesignApproach_AfterConfirmation_GivesAsdSafetyFactors()
        {
            EnterMoment("300");
            // The third cut type of EC3 is shown; ASD has two, so the cut falls back to none.
            var cut = (DrawingCutViewModel)((SheetPileTabViewModel)_durability.SheetPileTabViewModel).DrawingCutViewModel;
            _ui.Run(() => cut.SelectedDrawingCutTypeIndex = 2);
            Answer(DialogResult.No);
            _ui.Run(() => _durability.ChangeDesignApproachCommand.Execute(CalculationMethod.ASD));
            Assert.Equal(CalculationMethod.ASD, _durability.CalculationMethod);
            // ASD: sigma = M / Wel = 300 kNm / 1800 cm3 = 166.7 MPa; Sf = fy / sigma = 240 / 166.7 = 1.44
            Assert.Equal(1.44, _durability.ResultsTabViewModel.LoadResults.Single().Sf, 2);
        }

        [Fact]
        public void Corrosion_ReducesTheSectionAndRefusesTooMuch()
        {
            EnterMoment("300");
            _ui.Run(() => _durability.SwitchToCorrosion.Execute(null));
            var rates = (CorrosionRatesViewModel)_durability.CorrosionTabViewModel.CorrosionRates;
            _ui.Run(() => rates.CorrosionEntryType = CorrosionEntryType.Manual);
            _ui.Run(() => rates.ManualCorrosionEntryType = ManualCorrosionEntryType.TotalLoss);
            var zone = rates.ItemList[0];
            Assert.Equal("EN 1993-5", rates.SelectedCorrosionTableName);
            _ui.Run(() => zone.CorrosionValueFront = "2");
            // 2 mm lost: tf 7 mm, b / tf / epsilon = 348 / 7 / 0.99 = 50.2 > 45.49: class 3, Wel(2 mm) = 1400 cm3/m
            var result = _durability.ResultsTabViewModel.LoadResults.Single();
            Assert.Equal(3, result.SheetPile._class);
            Assert.Equal(300 / (1400 * 0.24), result.Sf, 3);
            _durability.CorrosionTabViewModel.Update();
            var cut = (DrawingCutViewModel)rates.DrawingCutViewModel;
            // The zone is drawn with its front loss out from the pile line, its (nil) back loss on it.
            Assert.True(cut.CorrosionsFront.RangeDatas.Max() < cut.CorrosionsBack.RangeDatas.Min());

            _ui.Run(() => zone.CorrosionValueBack = "6");
            Assert.Null(_durability.ResultsTabViewModel.LoadResults);
            Assert.Contains(string.Format(Common.Language.LanguageProvider.GetError("IncorrectCorrosion"), 1, "7 mm"),
                ((ResultsIndicatorViewModel)_durability.SheetPileTabViewModel.ResultsIndicator).Errors);
        }

        [Fact]
        public void EurocodeCorrosion_FollowsTheTableOfEachSide()
        {
            _ui.Run(() => _durability.SwitchToCorrosion.Execute(null));
            var rates = (CorrosionRatesViewModel)_durability.CorrosionTabViewModel.CorrosionRates;
            _ui.Run(() => rates.CorrosionEntryType = CorrosionEntryType.EC3);
            var scenario = _durability._scenarioManager.CurrentScenario;
            var wall = scenario.HeadWall;
            // A side with no table line chosen has no loss to give, whatever its CIR.
            Assert.True(double.IsNaN(scenario.GetTotalCorrosion(wall, new Business.Durability.CorrosionValue { CorrosionFrontType = null, CIRFront = 2 }, true)));

            // Protected for the whole service life, a zone of the WATER_3 line loses nothing.
            var zone = (CorrosionViewModel)rates.ItemList[0];
            _ui.Run(() => zone.SelectedCorrosionFrontIndex = zone.CorrosionTypesFront.ToList().FindIndex(x => x.Surroundings == "WATER_3"),
                    () => zone.ProtectionFront = scenario.ServiceLife.ToString());
            Assert.Equal(0.ToString("N2"), zone.TotalCorrosionValueFront);
            // The drawing cut shows the loss the protection spares where the unprotected loss would be.
            var cut = (DrawingCutViewModel)rates.DrawingCutViewModel;
            _durability.CorrosionTabViewModel.Update();
            var spared = cut.ProtectionsFront.RangeDatas.Min();
            _ui.Run(() => zone.ProtectionFront = "0");
            _durability.CorrosionTabViewModel.Update();
            Assert.True(spared < 0);
            Assert.Equal(cut.CorrosionsFront.RangeDatas.Min(), spared, 6);
        }

        [Fact]
        public void Charts_ShowResistanceAgainstCorrosionLoss()
        {
            EnterMoment("300");
            _ui.Run(() => _durability.SwitchToCharts.Execute(null));
            var charts = (ChartsTabViewModel)_durability.ChartsTabViewModel;
            _ui.Run(() => charts.DisplayType = ChartDisplayPropertyType.McRd);
            // At 0 mm: Wpl fy / gammaM0 = 2135 x 0.24 = 512.4 kNm/m; the resistance falls as steel is lost
            Assert.Equal(0, charts.Series1.RangeDatas[0]);
            Assert.Equal(512.4, charts.Series1.DomainDatas[0], 1);
            Assert.True(charts.Series1.DomainDatas.Last() < 512.4);
        }

        [Fact]
        public void Summary_ChecksEverySectionAndSteelGrade()
        {
            EnterMoment("300");
            _ui.Run(() => _durability.SwitchToSummary.Execute(null));
            var table = ((SummaryTabViewModel)_durability.SummaryTabViewModel).SummaryDataTable;
            Assert.Equal(4, table.Rows.Count);
            var row = table.Rows.Cast<System.Data.DataRow>().Single(r => ((string)r[0]).StartsWith("AZ 18-700"));
            // S 240 GP: 300 / 512.4 = 0.59, as on the results tab
            Assert.StartsWith(0.59.ToString("N2"), (string)row[1]);
        }

        [Fact]
        public void Synthesis_ListsEveryScenarioWallResult()
        {
            EnterMoment("300");
            _ui.Run(() => _durability.SwitchToSynthesis.Execute(null));
            var line = ((SynthesisTabViewModel)_durability.SynthesisTabViewModel).Lines.Single();
            Assert.Equal(ResultsComputationType.Admissible, line.HeadWallResult);
            Assert.Equal(300 / 512.4, line.HeadWallRes, 3);

            // 4 mm lost: tf 5 mm, b / tf / epsilon = 348 / 5 / 0.99 = 70 > 66.49: class 4, not checked without fy reduction.
            _ui.Run(() => _durability.SwitchToCorrosion.Execute(null));
            var rates = (CorrosionRatesViewModel)_durability.CorrosionTabViewModel.CorrosionRates;
            _ui.Run(() => rates.CorrosionEntryType = CorrosionEntryType.Manual);
            _ui.Run(() => rates.ManualCorrosionEntryType = ManualCorrosionEntryType.TotalLoss);
            _ui.Run(() => rates.ItemList[0].CorrosionValueFront = "4");
            _ui.Run(() => _durability.SheetPileTabViewModel.SheetPilePicker.ReduceFyForClass3 = false);
            Assert.True(_durability.ResultsTabViewModel.LoadResults.Single().IsDisabled);
            _ui.Run(() => _durability.SwitchToSynthesis.Execute(null));
            line = ((SynthesisTabViewModel)_durability.SynthesisTabViewModel).Lines.Single();
            Assert.Equal(ResultsComputationType.Nan, line.HeadWallResult);
        }

        [Fact]
        public void AnchorWall_IsAddedShownAndDeleted()
        {
            _ui.Run(() => _durability.AddAnchorWallCommand.Execute(null));
            Assert.True(_durability.IsAnchorWallPresent);
            Assert.False(_durability.IsHeadWallSelected);
            _ui.Run(() => _durability.ChangeToHeadWall.Execute(null));
            Assert.True(_durability.IsHeadWallSelected);

            _ui.Run(() => _durability.ChangeToAnchorWall.Execute(null));
            Answer(DialogResult.Yes);
            _ui.Run(() => _durability.DeleteAnchorWallCommand.Execute(null));
            Assert.False(_durability.IsAnchorWallPresent);
            Assert.True(_durability.IsHeadWallSelected);
        }

        [Fact]
        public void AnchorWall_IsAddedAfterAnotherDataProviderIsMade()
        {
            // A data provider made without the container shares the program's sheet pile and configuration data.
            new Providers.BusinessDataProvider.DataProvider();
            _ui.Run(() => _durability.AddAnchorWallCommand.Execute(null));
            Assert.True(_durability.IsAnchorWallPresent);
        }
    }
}
