/*
 * Runs the Dralelia module through one calculation and checks what each consumer of its result
 * produces: the synthesis line, the drawing cut and its options, the Excel workbook, the imperial
 * charts and the export to Durability. Every test first calls Calculated, which builds the main
 * view model through _ui, takes the messenger, answers each file dialog with _fileToPick and
 * launches the calculation. Tests that save a file set _fileToPick before running the command,
 * because the handler reads the field only when the dialog message arrives. The other dialogs are
 * answered by handlers that each test registers on the same messenger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Business.Dralelia.Interface;
using Business.Interfaces;
using Common.Enums;
using Common.Messages;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using NPOI.HSSF.UserModel;
using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Providers.File.Excel.Dralelia;
using ViewModels.Messages.Shared;
using ViewModels.ViewModels;
using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Hydraulic;
using ViewModels.ViewModels.Dralelia.Results;
using ViewModels.ViewModels.Dralelia.ScenarioSynthesis;
using ViewModels.ViewModels.Dralelia.Shared;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// What the Dralelia module does with a calculated scenario (result charts, synthesis,
    /// drawing cut, Excel export, export to Durability). The scenario: the default cantilever (classical
    /// method, AZ 18-700, pile head at 0), one sand (phi 30, gamma 18 / 10) behind from 0 and in
    /// front from the excavation at -4, no over-length, so the pile's bottom is the case's toe.
    /// </summary>
    public class DraleliaResultsTests
    {
        private readonly UiThread _ui = new UiThread();
        /// <summary>
        /// Set only inside Calculated, so a test registers its own handlers on it after calling
        /// Calculated.
        /// </summary>
        private IMessenger _messenger;
        /// <summary>
        /// Read when a dialog opens, not when the handler is registered, so each test can choose
        /// its file after the calculation.
        /// </summary>
        private string _fileToPick;

        /// <summary>
        /// Builds the main view model, gives both sides one sand layer and runs the calculation. It
        /// asserts completion, so later steps can rely on the results being there.
        /// </summary>
        private DraleliaViewModel Calculated()
        {
            var dralelia = (DraleliaViewModel)_ui.Start<IMainViewModel>().DraleliaViewModel;
            _messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            // The user picks the test's file in every file dialog.
            _messenger.Register<OnOpenFileDialogMessage>(this, m =>
            {
                m.ViewModel.DialogFileName = _fileToPick;
                m.ViewModel.DialogResult = DialogResult.Yes;
            }, keepTargetAlive: true);
            var scenario = dralelia.CurrentScenario;
            scenario.DeltaF = 0;
            Sand(scenario.HeadWall.BackSideProperties.Soil, 0);
            Sand(scenario.HeadWall.FrontSideProperties.Soil, -4);
            _ui.Run(() => dralelia.LaunchCalculation());
            Assert.True(dralelia.IsCalculationFinished);
            return dralelia;
        }

        /// <summary>
        /// Adds one new layer whose top and the side's ground level are both set to z, so the soil
        /// starts at the surface. Each call adds a layer, and Calculated makes one call per side.
        /// </summary>
        private static void Sand(ISoil soil, double z)
        {
            var layer = ServiceLocator.Current.GetInstance<IDataProvider>().Get<ISoilLayer>();
            layer.ZTop = z;
            layer.Gamma = 18;
            layer.GammaPrime = 10;
            layer.GammaDry = 18;
            layer.PhiK = 30;
            layer.CK = 0;
            soil.GroundLevel.Z0 = z;
            soil.SoilLayers.Add(layer);
        }

        private static string TempFile(string extension)
        {
            // The Guid makes every name unique across tests and runs. The extension must include
            // its dot, and an empty one gives a bare name that nothing creates.
            return Path.Combine(Path.GetTempPath(), "fenleren-" + Guid.NewGuid() + extension);
        }

        [Fact]
        public void ScenarioSynthesis_LineShowsTheScenarioComputed()
        {
            var dralelia = Calculated();
            // The tab computes each scenario on a worker and hands its line over through
            // Application.Current's dispatcher, which exists only in the WPF program: the worker's
            // steps for one scenario, through the same providers.
            var copy = dralelia.CurrentScenario.CopyFrom();
            // Checks and computes the scenario returned by CopyFrom, not the tab's current
            // scenario, then builds the line from that computed result.
            ServiceLocator.Current.GetInstance<IDraleliaBusinessIntegrityRulesProvider>().CheckScenario(copy);
            var calculation = ServiceLocator.Current.GetInstance<IDraleliaCalculationProvider>();
            calculation.Compute(copy, new List<string>());
            var line = new DraleliaScenarioSynthesisLineViewModel(_messenger, copy, calculation.ComputedResult);
            // Fills the line's display texts from the scenario and result passed to its
            // constructor.
            line.SyncWithModel();

            var wallCase = calculation.ComputedResult.Results.Single();
            // The head is at 0, so the length is minus the bottom level. For example, a bottom at
            // -8.43 gives LSspMin Ceiling(84.3)/10 = 8.5, shown "8.50", and a mass of 0.1092 x
            // 8.43 = 0.92 t.
            var length = -wallCase.GetZBottom();
            var head = (DraleliaScenarioSynthesisSubLineViewModel)line.HeadWallLine;
            Assert.True(line.IsHeadWallPresent);
            Assert.Equal("AZ 18-700", head.SheetPile);
            // Length rounded up to 0.1 m; mass 109.2 kg/m² of AZ 18-700 over the length, in t.
            Assert.Equal((Math.Ceiling(length * 10) / 10).ToString("N2"), head.LSspMin);
            Assert.Equal((0.1092 * length).ToString("N2"), head.Mass);
            // The maximum is taken over absolute values, so a moment that is largest in the
            // negative sense still sets MMax.
            Assert.Equal(wallCase.LevelResults.Max(l => Math.Abs(l.MEd)).ToString("N0"), head.MMax);
            Assert.Equal(wallCase.LevelResults.Max(l => Math.Abs(l.VEd)).ToString("N0"), head.VMax);
            // The cantilever has no anchor, so the anchor force stays at zero.
            Assert.Equal("0.0", head.FAnchorMax);
            Assert.True(head.IsVertEqToCheck);
            Assert.Equal(wallCase.VerticalEquilibriumResults.Valid, head.IsVertEqOk);
            Assert.False(head.IsKranzToCheck);
        }

        [Fact]
        public void DrawingCut_SavesThePngAtTheViewSize_WithTheCalculatedBottom()
        {
            var dralelia = Calculated();
            var drawingCut = dralelia.DrawingCut;
            // The draw message carries the bottom of the calculated pile.
            Assert.Equal(dralelia.ResultTab.DraleliaResult.Results.Single().GetZBottom(), drawingCut.ZheadWallBottomUls);

            _fileToPick = TempFile(".png");
            // The view hands its canvas, here 400 x 300 (the test project compiles without WPF).
            var view = Activator.CreateInstance(typeof(DraleliaDrawingCutViewModel).GetMethod("SaveAsPng").GetParameters()[0].ParameterType);
            // SetValue needs a boxed double for these properties, hence 400.0 rather than 400.
            view.GetType().GetProperty("Width").SetValue(view, 400.0);
            view.GetType().GetProperty("Height").SetValue(view, 300.0);
            _ui.Run(() => drawingCut.SaveAsPngCommand.Execute(view));

            // PNG signature, then the IHDR chunk's width and height (big-endian) from byte 16.
            var png = File.ReadAllBytes(_fileToPick);
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
            // Only the two low bytes of the 32-bit width are read, which holds below 65536. For
            // 400 = 0x0190, png[18] = 1 and png[19] = 144, so 256 + 144 = 400.
            Assert.Equal(400, (png[18] << 8) | png[19]);
            Assert.Equal(300, (png[22] << 8) | png[23]);
        }

        [Fact]
        public void DrawingCutOptions_EditTheScenariosDrawingOptions()
        {
            var dralelia = Calculated();
            IDraleliaDrawingCutOptionViewModel opened = null;
            // Captures the view model carried by the dialog message that ShowOptionsCommand sends.
            _messenger.Register<OnOpenDialogMessage>(this, m => opened = (IDraleliaDrawingCutOptionViewModel)m.ViewModel, keepTargetAlive: true);

            _ui.Run(() => ((DraleliaDrawingCutViewModel)dralelia.DrawingCut).ShowOptionsCommand.Execute(null));
            var options = (DraleliaDrawingCutOptionViewModel)opened;
            _ui.Run(() => options.DrawSheetPileName = false, () => options.FontEnlargement = "1.5");

            // The edits on the options view model land on the scenario's DrawingOption.
            Assert.False(dralelia.CurrentScenario.DrawingOption.DrawSheetPileName);
            Assert.Equal(1.5, dralelia.CurrentScenario.DrawingOption.FontEnlargement);
        }

        [Fact]
        public void ExportToExcel_WritesOneSheetPerCaseWithItsLevels()
        {
            var dralelia = Calculated();
            _fileToPick = TempFile(".xls");
            _ui.Run(() => dralelia.ExportToExcelCommand.Execute(null));

            var wallCase = dralelia.ResultTab.DraleliaResult.Results.Single();
            var workbook = new HSSFWorkbook(File.OpenRead(_fileToPick));
            // The scenario yields a single case, so the workbook has one sheet.
            Assert.Equal(1, workbook.NumberOfSheets);
            Assert.Equal("HeadWall NoWave", workbook.GetSheetName(0));
            var sheet = workbook.GetSheetAt(0);
            // Row 1 carries the units, and column 0 shows "m" in metric.
            Assert.Equal("m", sheet.GetRow(1).GetCell(0).StringCellValue);
            // Rows 0 and 1 are headers and levels start at row 2, so n levels end at zero-based
            // row n + 1. For example, 50 levels fill rows 2 to 51.
            Assert.Equal(wallCase.LevelResults.Count + 1, sheet.LastRowNum);
            // Level to 0.01 m, moment to 0.1 kNm/m, shear rounded to 1 kN/m.
            var level = wallCase.LevelResults[wallCase.LevelResults.Count / 2];
            var row = sheet.GetRow(2 + wallCase.LevelResults.Count / 2);
            // The third argument of this double overload is a precision in decimal places.
            Assert.Equal(Math.Round(level.Z, 2), row.GetCell(0).NumericCellValue, 9);
            Assert.Equal(Math.Round(level.MEd, 1), row.GetCell(2).NumericCellValue, 9);
            Assert.Equal(Math.Round(level.VEd), row.GetCell(3).NumericCellValue, 9);
        }

        [Fact]
        public void ExportToExcelThatCannotBeWritten_ShowsTheError()
        {
            var dralelia = Calculated();
            string error = null;
            _messenger.Register<OnErrorDialogMessage>(this, m => error = m.Message, keepTargetAlive: true);
            // The user picks a file in a folder that no longer exists.
            _fileToPick = Path.Combine(TempFile(""), "results.xls");
            _ui.Run(() => dralelia.ExportToExcelCommand.Execute(null));

            // Only checks that some error text reached the dialog, not its wording.
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void ExportToExcelOfEurocodeSeismicCasesWithWater_WritesEveryComputedCase()
        {
            var dralelia = Calculated();
            var hydraulic = (HydraulicTabViewModel)dralelia.HydraulicTab;
            // Runs the steps in the listed order, setting the Eurocode 7 method, the seismic
            // coefficient and water at -1 on both sides, then recalculates.
            _ui.Run(() => dralelia.SwitchToProject.Execute(null),
                    () => dralelia.ProjectTab.CalculationMethod = DraleliaCalculationMethod.Eurocode7,
                    () => dralelia.ProjectTab.IsSeismicCalculation = true,
                    () => dralelia.SwitchToSeismic.Execute(null),
                    () => dralelia.SeismicTab.Kh = "0.1",
                    () => dralelia.SwitchToHydraulic.Execute(null),
                    () => hydraulic.BackHydraulicCondition.Zw = "-1",
                    () => hydraulic.FrontHydraulicCondition.Zw = "-1",
                    () => dralelia.LaunchCalculation());
            // Case names such as "Uls HeadWall SeismicAndFrontWater" pass the 31 characters of a sheet name.
            var results = dralelia.ResultTab.DraleliaResult.Results;
            // Only cases without a kernel error are counted, since the assertion below expects one
            // sheet for each of them.
            var computed = results.Where(r => r.Error == DraleliaKernelErrorType.NoError).ToList();
            Assert.Contains(computed, r => r.ResultCase == DraleliaResultCase.SeismicAndFrontWater);

            _fileToPick = TempFile(".xls");
            _ui.Run(() => dralelia.ExportToExcelCommand.Execute(null));

            Assert.Equal(computed.Count, new HSSFWorkbook(File.OpenRead(_fileToPick)).NumberOfSheets);
        }

        [Fact]
        public void ExcelExportInImperial_ConvertsTheLevelsToFeet()
        {
            var dralelia = Calculated();
            var file = TempFile(".xls");
            var result = dralelia.ResultTab.DraleliaResult;
            // Calls the provider directly, bypassing the command and its dialog, so the unit
            // system can be chosen.
            ServiceLocator.Current.GetInstance<IDraleliaExcelProvider>().Save(file, dralelia.CurrentScenario, result, UnitSystem.Imperial);

            var sheet = new HSSFWorkbook(File.OpenRead(file)).GetSheetAt(0);
            var last = result.Results.Single().LevelResults.Last();
            Assert.Equal("ft", sheet.GetRow(1).GetCell(0).StringCellValue);
            // The last level is the deepest and lands on the last row. Dividing by 0.3048 m per ft
            // and rounding to 0.01 gives the expected cell.
            Assert.Equal(Math.Round(last.Z / 0.3048, 2), sheet.GetRow(sheet.LastRowNum).GetCell(0).NumericCellValue, 9);
        }

        [Fact]
        public void ResultChartsInImperial_TickEveryFiveFeetDownFromThePileHead()
        {
            var dralelia = Calculated();
            // Pile head at 2 m = 6.56 ft: a depth tick every 5 ft from 5 ft down to the bottom.
            dralelia.CurrentScenario.HeadWall.Geometry.ZTopSheetPile = 2;
            try
            {
                _ui.Run(() => dralelia.LaunchCalculation(),
                        () => dralelia.SwitchToResult.Execute(null),
                        () => dralelia.ChangeUnitSystemCommand.Execute(UnitSystem.Imperial));
                var result = (DraleliaCaseResultViewModel)dralelia.ResultTab.SelectedResult;
                // 2 / 0.3048 = 6.5617, shown to two decimals as 6.56.
                Assert.Equal(6.56, result.ZTop);
                // Candidates are 5, 0, -5 down to -90 ft, kept while above the bottom. This covers
                // bottoms down to -95 ft, and the comparison also checks the order.
                var ticks = Enumerable.Range(0, 20).Select(k => 5.0 - 5 * k).Where(z => z > result.ZBottom);
                Assert.Equal(ticks, result.GraduationsMEd.DomainDatas.Distinct());
            }
            finally
            {
                // Switches back to metric even when an assertion fails, so this test leaves the
                // view model in metric.
                _ui.Run(() => dralelia.ChangeUnitSystemCommand.Execute(UnitSystem.Metric));
            }
        }

        [Fact]
        public void ExportToDurability_TheChosenCaseBecomesADurabilityScenario()
        {
            var dralelia = Calculated();
            var main = ServiceLocator.Current.GetInstance<IMainViewModel>();
            // The wizard opens on the calculated cases; the user keeps the one case and confirms.
            _messenger.Register<OnOpenDialogMessage>(this, m =>
            {
                var wizard = (ExportToDurabilityWizardViewModel)m.ViewModel;
                // The dialog host hands the view model its window (the test compiles without WPF).
                wizard.GetType().GetMethod("Load").Invoke(wizard, new object[] { null });
                Assert.True(wizard.ResultCases.Single().Export);
                Assert.Equal("ULS", wizard.ResultCases.Single().Combination);
                // Runs inside the handler, so the export is confirmed before
                // ExportToDurabilityCommand returns.
                wizard.ValidateCommand.Execute(null);
            }, keepTargetAlive: true);
            _ui.Run(() => dralelia.ExportToDurabilityCommand.Execute(null));

            // A successful export leaves Durability as the selected module.
            Assert.Same(main.DurabilityViewModel, main.SelectedViewModel);
            var wallCase = dralelia.ResultTab.DraleliaResult.Results.Single();
            var durability = main.DurabilityViewModel._scenarioManager.CurrentScenario;
            Assert.Equal(CalculationMethod.ASD, durability.CalculationMethod);
            Assert.Equal("AZ 18-700", durability.HeadWall.MainPicker.GetName());
            // Pile length from the head at 0 to the case's bottom; loads go from kN to MN.
            Assert.Equal(-wallCase.GetZBottom(), durability.HeadWall.SteelQuantities.LSsp, 9);
            Assert.Equal(wallCase.LevelResults.Count, durability.HeadWall.Loads.Count);
            var i = wallCase.LevelResults.Count / 2;
            // Moments are divided by 1000, for example 120 kNm/m becomes 0.12 MNm/m at the same
            // level index.
            Assert.Equal(wallCase.LevelResults[i].MEd / 1000, durability.HeadWall.Loads[i].MEd, 9);
        }
    }
}
