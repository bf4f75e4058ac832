using System;
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia.Interface;
using Common.Enums;
using CommonServiceLocator;
using Providers.Calculation;
using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Hydraulic;
using ViewModels.ViewModels.Dralelia.Loads;
using ViewModels.ViewModels.Dralelia.Results;
using ViewModels.ViewModels.Dralelia.SheetPile;
using ViewModels.ViewModels.Dralelia.Soil;
using Xunit;

namespace FENLEREN.Tests.Jobs
{
    /// <summary>
    /// Hydraulic conditions, loads, seismic conditions and the wall calculation, entered
    /// through the Dralelia tabs and read back from the results tab.
    /// </summary>
    public class DraleliaCalculationTests
    {
        private readonly UiThread _ui = new UiThread();

        /// <summary>
        /// Cantilever wall, head and back ground at 0, excavation at -4, one sand on both sides
        /// (gamma 18, Ka 0.333, Kp 3.0 entered by hand), no surcharge, no over-length.
        /// </summary>
        private DraleliaViewModel Cantilever(DraleliaCalculationMethod method)
        {
            var dralelia = (DraleliaViewModel)_ui.Start<IDraleliaViewModel>();
            SoilTabViewModel soil = null;
            _ui.Run(() => dralelia.ProjectTab.CalculationMethod = method,
                    () => dralelia.SwitchToSoil.Execute(null),
                    () => soil = (SoilTabViewModel)dralelia.SoilTab,
                    () => soil.SoilType = SoiLayerType.LayerBehindGuideSpace,
                    () => soil.BackGroundLevel.Z0 = "0",
                    () => soil.FrontGroundLevel.Z0 = "-4");
            Sand(_ui, soil.BackSoilLayerList, "0");
            Sand(_ui, soil.FrontSoilLayerList, "-4");
            _ui.Run(() => dralelia.SwitchToLoads.Execute(null),
                    () => ((SoilLoadsViewModel)dralelia.LoadsTab.BackCaquotLoads).Q = "0",
                    () => ((SoilLoadsViewModel)dralelia.LoadsTab.FrontCaquotLoads).Q = "0",
                    () => dralelia.SwitchToResult.Execute(null),
                    () => ((DraleliaResultTabViewModel)dralelia.ResultTab).DeltaE = "0");
            return dralelia;
        }

        /// <summary>Adds a sand layer from zTop down (gamma 18 / 10, phi 30, Ka 0.333, Kp 3.0 entered by hand).</summary>
        internal static void Sand(UiThread ui, ISoilLayerListViewModel list, string zTop)
        {
            ui.Run(() => list.AddLineCommand.Execute(null));
            var layer = list.ItemList.Last();
            ui.Run(() => layer.ZTop = zTop,
                   () => layer.Gamma = "18",
                   () => layer.GammaPrime = "10",
                   () => ((SoilLayerViewModel)layer).GammaD = "18",
                   () => layer.PhiK = "30",
                   () => layer.CK = "0",
                   () => layer.StaticActive.KGamma = "0.333",
                   () => layer.StaticPassive.KGamma = "3");
        }

        /// <summary>Runs the calculation and waits for its end.</summary>
        private void Calculate(IDraleliaViewModel dralelia)
        {
            _ui.Run(() => dralelia.LaunchCalculation());
        }

        /// <summary>The selected case of the results tab, checked free of errors.</summary>
        private IDraleliaCaseResult Shown(DraleliaViewModel dralelia)
        {
            _ui.Run(() => dralelia.SwitchToResult.Execute(null));
            var selected = dralelia.ResultTab.SelectedResult;
            Assert.False(dralelia.FootNotesViewModel.HasErrors, dralelia.FootNotesViewModel.CalculationErrors);
            Assert.False(selected.IsInError, selected.ErrorToDisplay);
            return selected.DraleliaCaseResult[0];
        }

        /// <summary>The same water level in front (above the excavation) and behind.</summary>
        private void Water(DraleliaViewModel dralelia, string zw)
        {
            var hydraulic = (HydraulicTabViewModel)dralelia.HydraulicTab;
            _ui.Run(() => dralelia.SwitchToHydraulic.Execute(null),
                    () => hydraulic.BackHydraulicCondition.Zw = zw,
                    () => hydraulic.FrontHydraulicCondition.Zw = zw);
        }

        private static double MaxMoment(IDraleliaCaseResult result) => result.LevelResults.Max(l => Math.Abs(l.MEd));

        private static double WorstMoment(DraleliaViewModel dralelia, WallDisplayType wall = WallDisplayType.HeadWall)
        {
            Assert.False(dralelia.FootNotesViewModel.HasErrors, dralelia.FootNotesViewModel.CalculationErrors);
            var results = dralelia.ResultTab.DraleliaResult.Results.Where(r => r.WallType == wall).ToList();
            Assert.All(results, r => Assert.Equal(DraleliaKernelErrorType.NoError, r.Error));
            return results.Max(MaxMoment);
        }

        /// <summary>
        /// Blum, as in the kernel test: Ka (H + t)^3 = (Kp / Sf) t^3 with Sf 1.5 gives
        /// t = 4 / ((2.0 / 0.333)^(1/3) - 1) = 4.892 m; zero shear 2.757 m below the excavation,
        /// M = 18 / 6 * (0.333 * 6.757^3 - 2.0 * 2.757^3) = 182.46 kNm/m.
        /// </summary>
        [Fact]
        public void ClassicalCantilever_ResultsTabShowsBlumEmbedmentAndMoment()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.ClassicalMethod);
            Calculate(dralelia);

            var result = Shown(dralelia);
            Assert.Equal(4.892, result.GlobalEquilibriumResults.T, 0.02);
            Assert.Equal(182.46, MaxMoment(result), 0.5);
        }

        /// <summary>
        /// ULS with GammaPa 1.35 and GammaPb 1.4: Ka' = 0.333 * 1.35 = 0.4496, Kp' = 3 / 1.4 = 2.1429;
        /// Ka' (4 + t)^3 = Kp' t^3 gives t = 4 / ((2.1429 / 0.4496)^(1/3) - 1) = 5.858 m (Zc = -9.858);
        /// zero shear at x = 4 / (sqrt(2.1429 / 0.4496) - 1) = 3.380 m,
        /// M = 18 / 6 * (0.4496 * 7.380^3 - 2.1429 * 3.380^3) = 293.9 kNm/m.
        /// </summary>
        [Fact]
        public void EurocodeCantilever_ResultsTabShowsHandWorkedUlsEquilibrium()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.Eurocode7);
            Calculate(dralelia);
            _ui.Run(() => dralelia.SwitchToResult.Execute(null),
                    () => dralelia.ResultTab.Combination = CombinationType.Uls);

            var result = Shown(dralelia);
            Assert.Equal(CombinationType.Uls, result.Combination);
            Assert.Equal(-9.858, result.GlobalEquilibriumResults.Zc, 0.02);
            Assert.Equal(293.9, MaxMoment(result), 1.0);
        }

        [Fact]
        public void InvalidInput_ReachesFootNotesInsteadOfAResult()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.ClassicalMethod);
            _ui.Run(() => ((SoilTabViewModel)dralelia.SoilTab).FrontSoilLayerList.ItemList[0].PhiK = "x");
            Calculate(dralelia);

            Assert.True(dralelia.FootNotesViewModel.HasErrors);
            Assert.False(string.IsNullOrEmpty(dralelia.FootNotesViewModel.CalculationErrors));
            Assert.True(dralelia.ResultTab.IsCaseInError);
        }

        [Fact]
        public void EveryProjectTypeAndMethod_GivesAnErrorFreeResult()
        {
            foreach (var method in new[] { DraleliaCalculationMethod.ClassicalMethod, DraleliaCalculationMethod.Eurocode7 })
            {
                var dralelia = Cantilever(method);
                var sheetPile = (DraleliaSheetPileTabViewModel)dralelia.SheetPileTab;
                _ui.Run(() => dralelia.SwitchToSheetPile.Execute(null),
                        () => sheetPile.Anchor.Z = "-1", () => sheetPile.Anchor.LFree = "10", () => sheetPile.Anchor.LEmbedded = "5",
                        () => sheetPile.Strut.Z = "-1",
                        () => sheetPile.AnchorTieRod.Z = "-1", () => sheetPile.AnchorTieRod.Fed = "50", () => sheetPile.AnchorTieRod.FtSer = "40");
                foreach (var type in new[] { DraleliaProjectType.AnchorWall, DraleliaProjectType.AnchoredWall, DraleliaProjectType.ProppedWall, DraleliaProjectType.HeadWallAndAnchorWall })
                {
                    _ui.Run(() => dralelia.SwitchToProject.Execute(null),
                            () => dralelia.ProjectTab.ProjectType = type);
                    if (type == DraleliaProjectType.AnchorWall)
                    {
                        // The anchor wall stands in its own soil, ground at 0 on both sides.
                        var soil = (SoilTabViewModel)dralelia.SoilTab;
                        _ui.Run(() => dralelia.SwitchToSoil.Execute(null),
                                () => dralelia.ChangeToAnchorWall.Execute(null),
                                () => soil.SoilType = SoiLayerType.LayerBehindGuideSpace);
                        Sand(_ui, soil.BackSoilLayerList, "0");
                        Sand(_ui, soil.FrontSoilLayerList, "0");
                        _ui.Run(() => dralelia.ChangeToHeadWall.Execute(null));
                    }
                    if (type == DraleliaProjectType.HeadWallAndAnchorWall)
                    {
                        // Horizontal tie near the top: the anchor wall (top 0, sand from 0 on both sides) must reach
                        // below its tie level, and its shear already closes about 0.5 m down under the SLS pull.
                        // At -0.2 the classical second pass has an element bottom just under the zero of its shear.
                        _ui.Run(() => dralelia.ProjectTab.DistanceBetweenWalls = "15",
                                () => dralelia.SwitchToSheetPile.Execute(null),
                                () => sheetPile.TieRod.Z1 = "-0.2", () => sheetPile.TieRod.Z2 = "-0.2");
                    }
                    Calculate(dralelia);
                    Assert.False(dralelia.FootNotesViewModel.HasErrors, $"{method} {type}: {dralelia.FootNotesViewModel.CalculationErrors}");
                    var results = dralelia.ResultTab.DraleliaResult.Results;
                    Assert.All(results, r => Assert.True(r.Error == DraleliaKernelErrorType.NoError, $"{method} {type} {r.WallType} {r.Combination}: {r.Error}"));
                    // The wall top is free: the moment closes there, which holds only when the tie pull is balanced at Za1.
                    Assert.All(results, r => Assert.True(Math.Abs(r.LevelResults.First().MEd) < 0.01, $"{method} {type} {r.WallType} {r.Combination}: M top {r.LevelResults.First().MEd}"));
                    // Eurocode checks the anchorage of an anchored head wall with Kranz (External/n/Kranz.exe).
                    if (method == DraleliaCalculationMethod.Eurocode7 && type == DraleliaProjectType.AnchoredWall)
                        Assert.Contains(results, r => r.Combination == CombinationType.Uls && r.KranzResults.CalculationDone && r.KranzResults.Tdsbk > 0);
                    if (type == DraleliaProjectType.HeadWallAndAnchorWall)
                    {
                        // A tie rising 1 m towards the anchor wall carries the head wall's horizontal pull to it unchanged.
                        _ui.Run(() => sheetPile.TieRod.Z1 = "-1.2");
                        Calculate(dralelia);
                        results = dralelia.ResultTab.DraleliaResult.Results;
                        Assert.All(results, r => Assert.Equal(DraleliaKernelErrorType.NoError, r.Error));
                        Assert.Equal(Math.Abs(results.First(r => r.WallType == WallDisplayType.HeadWall).GlobalEquilibriumResults.AnchorReactionHorizontal), Math.Abs(results.First(r => r.WallType == WallDisplayType.AnchorWall).GlobalEquilibriumResults.AnchorReactionHorizontal), 2);
                    }
                }
            }
        }

        /// <summary>
        /// Eurocode head wall anchored at -1: the calculation keeps the ULS anchor force as the
        /// anchor's ULS reaction, not the unfactored SLS one of the pass that follows it.
        /// </summary>
        [Fact]
        public void EurocodeAnchoredWall_KeepsTheUlsAnchorReaction()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.Eurocode7);
            var sheetPile = (DraleliaSheetPileTabViewModel)dralelia.SheetPileTab;
            _ui.Run(() => dralelia.SwitchToSheetPile.Execute(null),
                    () => sheetPile.Anchor.Z = "-1", () => sheetPile.Anchor.LFree = "10", () => sheetPile.Anchor.LEmbedded = "5",
                    () => dralelia.SwitchToProject.Execute(null),
                    () => dralelia.ProjectTab.ProjectType = DraleliaProjectType.AnchoredWall);
            // The provider the view model calls, on the copy it hands to it.
            var copy = dralelia.CurrentScenario.CopyFrom();
            var calculation = ServiceLocator.Current.GetInstance<IDraleliaCalculationProvider>();
            calculation.Compute(copy, new List<string>());

            var results = calculation.ComputedResult.Results;
            Assert.All(results, r => Assert.Equal(DraleliaKernelErrorType.NoError, r.Error));
            var uls = results.Single(r => r.Combination == CombinationType.Uls).GlobalEquilibriumResults.AnchorReactionAxial;
            Assert.NotEqual(uls, results.Single(r => r.Combination == CombinationType.Sls).GlobalEquilibriumResults.AnchorReactionAxial, 3);
            Assert.Equal(uls, copy.Anchor.ReactionUlsAxialPerUnitLength, 6);
        }

        /// <summary>
        /// Eurocode head wall tied at -0.2 to an anchor wall 15 m behind, front sand with Kp 1.5, so
        /// the head wall's shear closes at Zd above its toe. Its Kranz check takes the ULS active
        /// pressure from the ground at 0 down to Zd: P1h = 1.35 * 0.333 * 18 * Zd^2 / 2, e.g.
        /// 66.96 kN/m for Zd = -4.068.
        /// </summary>
        [Fact]
        public void EurocodeTiedWalls_HeadWallKranzTakesTheUlsPressureDownToZeroShear()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.Eurocode7);
            var soil = (SoilTabViewModel)dralelia.SoilTab;
            var sheetPile = (DraleliaSheetPileTabViewModel)dralelia.SheetPileTab;
            _ui.Run(() => soil.FrontSoilLayerList.ItemList[0].StaticPassive.KGamma = "1.5",
                    () => dralelia.SwitchToProject.Execute(null),
                    () => dralelia.ProjectTab.ProjectType = DraleliaProjectType.HeadWallAndAnchorWall,
                    () => dralelia.ProjectTab.DistanceBetweenWalls = "15",
                    () => dralelia.SwitchToSoil.Execute(null),
                    () => dralelia.ChangeToAnchorWall.Execute(null),
                    () => soil.SoilType = SoiLayerType.LayerBehindGuideSpace);
            Sand(_ui, soil.BackSoilLayerList, "0");
            Sand(_ui, soil.FrontSoilLayerList, "0");
            _ui.Run(() => dralelia.ChangeToHeadWall.Execute(null),
                    () => dralelia.SwitchToSheetPile.Execute(null),
                    () => sheetPile.TieRod.Z1 = "-0.2", () => sheetPile.TieRod.Z2 = "-0.2");
            Calculate(dralelia);

            Assert.False(dralelia.FootNotesViewModel.HasErrors, dralelia.FootNotesViewModel.CalculationErrors);
            var head = dralelia.ResultTab.DraleliaResult.Results.Single(r => r.WallType == WallDisplayType.HeadWall && r.Combination == CombinationType.Uls);
            var kranz = head.KranzResults;
            Assert.True(kranz.CalculationDone);
            Assert.True(kranz.Zd > head.GlobalEquilibriumResults.Zp + 1);
            Assert.Equal(1.35 * 0.333 * 18 * kranz.Zd * kranz.Zd / 2, kranz.P1h, 0.01);
        }

        /// <summary>
        /// Anchor wall on fixed earth support, pulled at -0.3: with Kh 0 every seismic case is the
        /// static case again, so each case must give the same wall.
        /// </summary>
        [Fact]
        public void FixedAnchorWall_EachCaseStartsFromTheSameLoads()
        {
            var dralelia = (DraleliaViewModel)_ui.Start<IDraleliaViewModel>();
            var soil = (SoilTabViewModel)dralelia.SoilTab;
            var sheetPile = (DraleliaSheetPileTabViewModel)dralelia.SheetPileTab;
            _ui.Run(() => dralelia.ProjectTab.CalculationMethod = DraleliaCalculationMethod.ClassicalMethod,
                    () => dralelia.ProjectTab.ProjectType = DraleliaProjectType.AnchorWall,
                    () => dralelia.ProjectTab.IsSeismicCalculation = true,
                    () => dralelia.SwitchToSeismic.Execute(null),
                    () => dralelia.SeismicTab.Kh = "0",
                    () => dralelia.SwitchToSoil.Execute(null),
                    () => dralelia.ChangeToAnchorWall.Execute(null),
                    () => soil.SoilType = SoiLayerType.LayerBehindGuideSpace);
            Sand(_ui, soil.BackSoilLayerList, "0");
            Sand(_ui, soil.FrontSoilLayerList, "0");
            _ui.Run(() => dralelia.SwitchToSheetPile.Execute(null),
                    () => sheetPile.EarthSupport = EarthSupportType.Fixed,
                    () => sheetPile.AnchorTieRod.Z = "-0.3", () => sheetPile.AnchorTieRod.Fed = "20");
            Calculate(dralelia);

            var results = dralelia.ResultTab.DraleliaResult.Results;
            Assert.Equal(5, results.Count);
            Assert.All(results, r => Assert.Equal(DraleliaKernelErrorType.NoError, r.Error));
            Assert.All(results, r => Assert.Equal(MaxMoment(results[0]), MaxMoment(r), 6));
        }

        [Fact]
        public void BackWaterLevel_DeepensTheWallAndRaisesTheMoment()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.ClassicalMethod);
            Calculate(dralelia);
            var dry = Shown(dralelia);

            _ui.Run(() => dralelia.SwitchToHydraulic.Execute(null),
                    () => ((HydraulicTabViewModel)dralelia.HydraulicTab).BackHydraulicCondition.Zw = "-2");
            Calculate(dralelia);
            var wet = Shown(dralelia);

            Assert.True(wet.GlobalEquilibriumResults.T > dry.GlobalEquilibriumResults.T + 0.5);
            Assert.True(MaxMoment(wet) > MaxMoment(dry) + 10);
        }

        [Fact]
        public void EachLoadKind_ChangesTheWorstMoment()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.ClassicalMethod);
            var loads = dralelia.LoadsTab;
            Water(dralelia, "-1.5");
            _ui.Run(() => dralelia.SwitchToLoads.Execute(null));
            Calculate(dralelia);
            var moment = WorstMoment(dralelia);

            Action[] addLoad =
            {
                () => { _ui.Run(() => loads.DistributedLoadsList.AddLineCommand.Execute(null)); var l = loads.DistributedLoadsList.ItemList.Last(); _ui.Run(() => l.Z = "-1", () => l.Q1 = "10", () => l.Z2 = "-3", () => l.Q2 = "10"); },
                () => { _ui.Run(() => loads.BoussinesqLoadsList.AddLineCommand.Execute(null)); var l = (BoussinesqLoadsViewModel)loads.BoussinesqLoadsList.ItemList.Last(); _ui.Run(() => l.SideSelectedIndex = 1, () => l.Z = "0", () => ((SoilLoadsViewModel)l).Q = "50", () => l.A = "1", () => l.L = "2"); },
                () => { _ui.Run(() => loads.LinearLoadsList.AddLineCommand.Execute(null)); var l = loads.LinearLoadsList.ItemList.Last(); _ui.Run(() => l.Z = "-1", () => l.F = "20"); },
                () => { _ui.Run(() => loads.LinearLoadsList.AddLineCommand.Execute(null)); var l = loads.LinearLoadsList.ItemList.Last(); _ui.Run(() => l.Z = "-1", () => l.F = "20"); },
                () => _ui.Run(() => ((SoilLoadsViewModel)loads.BackCaquotLoads).Q = "20"),
                () => _ui.Run(() => loads.WaveLoads.ActivateWaveLoads = true, () => loads.WaveLoads.ZSeaBed = "-4", () => loads.WaveLoads.H = "0.5", () => loads.WaveLoads.T = "6"),
            };
            foreach (var add in addLoad)
            {
                add();

                Calculate(dralelia);
                var next = WorstMoment(dralelia);
                Assert.True(Math.Abs(next - moment) > 1, $"load {Array.IndexOf(addLoad, add)}: {next} after {moment}");
                moment = next;
            }
        }

        /// <summary>
        /// Quay: water at -1 on both sides, the front free water above the excavation. Kh 0.1 adds
        /// the seismic cases; Westergaard (on by default in front) lowers the front water pressure
        /// by 7/8 Kh gamma_w sqrt(H z), e.g. 10 - 0.875 * 0.1 * 10 * sqrt(3 * 1) = 8.48 kPa at -2.
        /// </summary>
        [Fact]
        public void SeismicConditionsAndWestergaard_ChangeTheSeismicCases()
        {
            var dralelia = Cantilever(DraleliaCalculationMethod.ClassicalMethod);
            Water(dralelia, "-1");
            _ui.Run(() => dralelia.SwitchToProject.Execute(null),
                    () => dralelia.ProjectTab.IsSeismicCalculation = true,
                    () => dralelia.SwitchToSeismic.Execute(null),
                    () => dralelia.SeismicTab.Kh = "0.1");
            Calculate(dralelia);
            var seismic = dralelia.ResultTab.DraleliaResult.Results.Single(r => r.ResultCase == DraleliaResultCase.Seismic);
            Assert.True(dralelia.SeismicTab.ActivateFrontSide);
            Assert.Equal(8.48, seismic.LevelResults.First(l => Math.Abs(l.Z + 2) < 1e-6).LeftWaterPressure, 0.01);
            var withWestergaard = WorstMoment(dralelia);
            Assert.True(withWestergaard > MaxMoment(dralelia.ResultTab.DraleliaResult.Results.Single(r => r.ResultCase == DraleliaResultCase.NoWave)) + 1);

            _ui.Run(() => dralelia.SeismicTab.ActivateFrontSide = false);
            Calculate(dralelia);

            Assert.True(WorstMoment(dralelia) < withWestergaard - 1);
        }
    }
}
