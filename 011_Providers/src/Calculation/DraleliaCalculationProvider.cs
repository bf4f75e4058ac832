/*
 * Runs the sheet pile wall calculation for one scenario and condenses it into a synthesis for each
 * wall. Compute creates a fresh result and then runs one wall case per load case: the no-wave case
 * always, four seismic cases when seismic calculation is on, and favorable and unfavorable cases
 * when the head wall's wave loads are active. Each case goes through AddDraleliaLevel, which gets
 * a kernel case from GetWallCase by method and project type, runs its equilibrium and appends its
 * wall results to ComputedResult.Results. GetSynthesis then reads those results back, filtered by
 * wall type. StopCalculation flags the running case and makes every later AddDraleliaLevel call in
 * the same Compute return at once.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Logging;
using Common.Utils;
using Kernel.Dralelia.ClassicalMethod.Class;
using Kernel.Dralelia.EurocodeMethod;
using Kernel.Dralelia.EurocodeMethod.Class;
using Kernel.Dralelia.WallCase;

// ReSharper disable PossibleMultipleEnumeration

#endregion

namespace Providers.Calculation
{
    public class DraleliaCalculationProvider : CalculationProvider, IDraleliaCalculationProvider
    {
        /// <summary>
        /// The case most recently started by AddDraleliaLevel. It is not cleared when the case
        /// finishes, so StopCalculation may flag a case that has already completed.
        /// </summary>
        private IAbstractWallCase _currentCalculation;
        /// <summary>
        /// Reset to false at the start of each Compute. Once it is true, the remaining
        /// AddDraleliaLevel calls of that run do nothing, so the result holds only the cases
        /// already finished.
        /// </summary>
        private bool _calculationStopped;

        #region Constructors

        [Unity.InjectionConstructor]
        public DraleliaCalculationProvider(ISheetPileProvider sheetPileProvider) : base(sheetPileProvider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Replaced on every Compute call. GetSynthesis reads its Results, so it must be assigned
        /// before any synthesis is built. After an exception it keeps whatever cases were added
        /// before the failure.
        /// </summary>
        public IDraleliaResult ComputedResult { get; private set; }

        #endregion

        #region Methods

        public void StopCalculation()
        {
            if (_currentCalculation != null)
            {
                // The running case is flagged. Cases not yet started in Compute are skipped.
                _currentCalculation.StopCalculation = true;
            }
            // Set even when no case is running, so a later AddDraleliaLevel in the current Compute
            // skips its case; the next Compute clears it again.
            _calculationStopped = true;
        }

        public void Compute(IDraleliaScenario scenario, List<string> errors)
        {
            try
            {
                ComputedResult = new DraleliaResult(scenario);
                // Cleared after the new result exists, so a stop requested in an earlier run does
                // not skip the cases of this one.
                _calculationStopped = false;

                AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.NoWave);

                if (scenario.SeismicCalculation)
                {
                    AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.Seismic);
                    AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.SeismicAndBackWater);
                    AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.SeismicAndFrontWater);
                    AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.SeismicAndMaxWater);
                }

                // Only the head wall's wave loads decide this. For anchor wall projects both wave
                // cases are then dropped inside AddDraleliaLevel.
                if (scenario.HeadWall.WaveLoads.IsActive)
                {
                    AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.Favorable);
                    AddDraleliaLevel(scenario, ComputedResult, DraleliaResultCase.Unfavorable);
                }

                // Syntheses come last because each one scans every case result already added for
                // its wall type.
                if (scenario.HasProjectHeadWall)
                {
                    ComputedResult.HeadWallResultSynthesis = GetSynthesis(scenario, scenario.HeadWall, WallDisplayType.HeadWall);
                }

                if (scenario.HasProjectAnchorWall)
                {
                    ComputedResult.AnchorWallResultSynthesis = GetSynthesis(scenario, scenario.AnchorWall, WallDisplayType.AnchorWall);
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and their message is added to errors.
                Logging.Error("Error in dralelia calculation : " + exception.Message + Environment.NewLine + exception.StackTrace);
                // With a null errors list the failure is only logged, and the caller sees just a
                // partial ComputedResult.
                errors?.Add(exception.Message);
            }
        }

        /// <summary>
        /// Folds every case result of one wall type into extreme values and validity flags. The
        /// accumulators start at NaN so that NoNaNMax takes the first real value. Bending moment
        /// and shear are compared as absolute values, so level MEd values of -5 and 3 give MMax 5.
        /// </summary>
        private IDraleliaWallResultSynthesis GetSynthesis(IDraleliaScenario scenario, IWall wall, WallDisplayType wallType)
        {
            var result = new DraleliaWallResultSynthesis();

            var fAnchorMax = double.NaN;
            var mMax = double.NaN;
            var vMax = double.NaN;
            var lSspMin = double.NaN;

            var isVertOk = true;
            var isKranzOk = true;
            result.HasError = false;
            foreach (var curCaseResult in (Enumerable.Where(ComputedResult.Results, x => x.WallType == wallType)))
            {
                if (curCaseResult.Error != DraleliaKernelErrorType.NoError)
                {
                    result.HasError = true;
                    // The first case with a kernel error ends the scan. The maxima, flags and mass
                    // are then left at their defaults, and callers must check HasError first.
                    return result;
                }
                fAnchorMax = Utils.NoNaNMax(fAnchorMax, curCaseResult.GlobalEquilibriumResults.AnchorReactionHorizontal);
                mMax = Utils.NoNaNMax(mMax, curCaseResult.LevelResults.NoNaNMax(x => Math.Abs(x.MEd)));
                vMax = Utils.NoNaNMax(vMax, curCaseResult.LevelResults.NoNaNMax(x => Math.Abs(x.VEd)));
                // Keeps the largest GetLSSP value over the wall's cases; that length then sets the
                // mass per unit length.
                lSspMin = Utils.NoNaNMax(lSspMin, curCaseResult.GetLSSP());
                // Vertical equilibrium is checked only in ULS combinations.
                if (curCaseResult.Combination == CombinationType.Uls)
                {
                    isVertOk &= curCaseResult.VerticalEquilibriumResults.Valid;
                }
                // The Kranz check applies only to Eurocode, ULS cases and walls that are
                // not cantilevered.
                if (scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 && scenario.ProjectType != DraleliaProjectType.CantileverWall && curCaseResult.Combination == CombinationType.Uls)
                {
                    isKranzOk &= curCaseResult.KranzResults.Valid;
                }
            }
            result.FAnchorMax = fAnchorMax;
            result.MMax = mMax;
            result.VMax = vMax;
            result.LSSPMin = lSspMin;
            result.IsVertOk = isVertOk;
            result.IsKranzOk = isKranzOk;

            // Mass comes from the wall's main picker, using that length and the wall geometry's
            // HzmAzRatio.
            result.Mass = wall.MainPicker.GetMassPerUnitLength(lSspMin, wall.Geometry.HzmAzRatio);

            return result;
        }

        private void AddDraleliaLevel(IDraleliaScenario scenario, IDraleliaResult result, DraleliaResultCase resultCase)
        {
            // Checked before any work, so cases after a stop are neither built nor added.
            if (_calculationStopped)
            {
                return;
            }
            //No favorable or unfavorable case for anchor walls
            if (scenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                if (resultCase == DraleliaResultCase.Favorable || resultCase == DraleliaResultCase.Unfavorable)
                {
                    return;
                }
            }

            // HeadWall is always passed here; only head-wall-and-anchor-wall cases use it, to
            // choose which wall they model.
            IAbstractWallCase calculation = GetWallCase(scenario, resultCase, WallDisplayType.HeadWall);

            // Stored before CalculateEquilibrium so that StopCalculation can flag this case while
            // it runs.
            _currentCalculation = calculation;
            calculation.CalculateEquilibrium();
            result.Results.Add(calculation.WallResult);
            // Eurocode cases add two entries per load case, the main result followed by the SLS
            // result, and both are counted in GetSynthesis. The cast assumes that every Eurocode
            // case implements IEurocodeMethodWallCase.
            if (scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
            {
                var eCalculation = calculation as IEurocodeMethodWallCase;
                result.Results.Add(eCalculation.SlsWallResult);
            }

            //We add second wall result for head wall and anchor wall case
            if (scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && resultCase != DraleliaResultCase.Favorable && resultCase != DraleliaResultCase.Unfavorable)
            {
                var hwaAwCalculation = calculation as IHeadWallAndAnchorWallCase;
                // The second wall's results come from the head-wall case. Relabelling them as
                // AnchorWall is what lets GetSynthesis for the anchor wall find them.
                var secondWall = hwaAwCalculation.SecondWallResult.CopyFrom();
                secondWall.WallType = WallDisplayType.AnchorWall;
                result.Results.Add(secondWall);
                if (scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
                {
                    var eHeadWallAndAnchorWallCase = calculation as IEurocodeHeadWallAndAnchorWallCase;
                    var eSecondWall = eHeadWallAndAnchorWallCase.SLSSecondWallResult.CopyFrom();
                    eSecondWall.WallType = WallDisplayType.AnchorWall;
                    result.Results.Add(eSecondWall);
                }
            }
        }

        /// <summary>
        /// Chooses the kernel case class from the calculation method (classical or otherwise
        /// Eurocode) and the project type. Every case receives the anchor's maximum accidental
        /// bending moment percentage, read in metric from the sheet pile validation data. The
        /// anchor-wall type builds on scenario.AnchorWall and the single-wall types on
        /// scenario.HeadWall. A project type with no matching case gives null.
        /// </summary>
        private IAbstractWallCase GetWallCase(IDraleliaScenario scenario, DraleliaResultCase resultCase, WallDisplayType? wallType)
        {
            double maxAnchorMaxMomentPct = SheetPileProvider.GetValidationData(DataValueType.AnchorMaximumAccidentalBendingMomentPct).MaxValueDouble(UnitSystem.Metric);

            if (scenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod)
            {
                switch (scenario.ProjectType)
                {
                    case DraleliaProjectType.CantileverWall:
                        return new ClassicalCantileverWallCase(scenario, scenario.HeadWall, resultCase, WallDisplayType.HeadWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.AnchoredWall:
                        return new ClassicalAnchoredWallCase(scenario, scenario.HeadWall, resultCase, WallDisplayType.HeadWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.ProppedWall:
                        return new ClassicalProppedWallCase(scenario, scenario.HeadWall, resultCase, WallDisplayType.HeadWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.AnchorWall:
                        return new ClassicalAnchorWallCase(scenario, scenario.AnchorWall, resultCase, WallDisplayType.AnchorWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.HeadWallAndAnchorWall:
                        return new ClassicalHeadWallAndAnchorWallCase(scenario, resultCase, wallType.Value, maxAnchorMaxMomentPct);
                }
            }
            else
            {
                switch (scenario.ProjectType)
                {
                    case DraleliaProjectType.CantileverWall:
                        return new EurocodeCantileverWallCase(scenario, scenario.HeadWall, resultCase, WallDisplayType.HeadWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.AnchoredWall:
                        return new EurocodeAnchoredWallCase(scenario, scenario.HeadWall, resultCase, WallDisplayType.HeadWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.ProppedWall:
                        return new EurocodeProppedWallCase(scenario, scenario.HeadWall, resultCase, WallDisplayType.HeadWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.AnchorWall:
                        return new EurocodeAnchorWallCase(scenario, scenario.AnchorWall, resultCase, WallDisplayType.AnchorWall, maxAnchorMaxMomentPct);
                    case DraleliaProjectType.HeadWallAndAnchorWall:
                        return new EurocodeHeadWallAndAnchorWallCase(scenario, resultCase, wallType.Value, maxAnchorMaxMomentPct);
                }
            }
            return null;
        }

        #endregion

    }
}
