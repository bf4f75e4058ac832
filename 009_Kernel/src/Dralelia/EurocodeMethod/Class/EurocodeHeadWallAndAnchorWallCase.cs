/*
 * Calculates a head wall tied to an anchor wall by running two inner Eurocode cases in sequence on
 * the same scenario. The anchored head wall is calculated first. Its ULS and SLS anchor reactions
 * are written to the scenario's tie rods before the anchor wall is calculated. The combined case
 * adopts the head wall's results, elements, wall and stress generator as its own. It then computes
 * Kranz results for each wall against the other wall's elements and the other end's tie-rod
 * elevation. Errors are raised as DraleliaCalculationStoppedException and stored in Error, which
 * skips the Kranz step.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    public class EurocodeHeadWallAndAnchorWallCase : AbstractEurocodeMethodWallCase, IEurocodeHeadWallAndAnchorWallCase
    {
        protected IEurocodeAnchoredWallCase _anchoredWallCase;

        protected IEurocodeAnchorWallCase _anchorWallCase;

        /// <summary>
        /// The base receives a null wall. Wall is only assigned inside CalculateEquilibrium, so it
        /// is null until that has run.
        /// </summary>
        public EurocodeHeadWallAndAnchorWallCase(IDraleliaScenario draleliaScenario, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength) : 
                                                 base(draleliaScenario, null, resultCase, wallType, maximumAllowedLength)
        {
            _anchoredWallCase = new EurocodeAnchoredWallCase(draleliaScenario, draleliaScenario.HeadWall, resultCase, wallType, maximumAllowedLength);
            _anchorWallCase = new EurocodeAnchorWallCase(draleliaScenario, draleliaScenario.AnchorWall, resultCase, wallType, maximumAllowedLength);
        }

        public IDraleliaCaseResult SecondWallResult { get; protected set; }

        public IDraleliaCaseResult SLSSecondWallResult { get; protected set; }

        /// <summary>
        /// Overridden with a setter so that CalculateEquilibrium can replace it with the head
        /// wall's Wall.
        /// </summary>
        public override IWall Wall { get; set; }

        /// <summary>
        /// Calculate calculations cases
        /// </summary>
        public override void CalculateEquilibrium()
        {
            try
            {
                _anchoredWallCase.CalculateEquilibrium();
                WallResult = _anchoredWallCase.WallResult;
                SlsWallResult = _anchoredWallCase.SlsWallResult;

                WallElementItems = _anchoredWallCase.WallElementItems;
                Wall = _anchoredWallCase.Wall;
                StressGenerator = _anchoredWallCase.StressGenerator;
                ClassicalGlobalEquilibriumResults = WallResult.GlobalEquilibriumResults;

                // The reactions must be stored on the shared scenario before
                // _anchorWallCase.CalculateEquilibrium runs, which is why the head wall is
                // calculated first.
                _draleliaScenario.TieRods.ReactionUlsAxialPerUnitLength = WallResult.GlobalEquilibriumResults.AnchorReactionAxial;
                _draleliaScenario.TieRods.ReactionSlsAxialPerUnitLength = SlsWallResult.GlobalEquilibriumResults.AnchorReactionAxial;

                _anchorWallCase.CalculateEquilibrium();
                SecondWallResult = _anchorWallCase.WallResult;
                SLSSecondWallResult = _anchorWallCase.SlsWallResult;

                // Errors are checked only after both walls have been calculated. For the anchor
                // wall, only the SLS result's error is tested.
                if (WallResult.Error != DraleliaKernelErrorType.NoError)
                    throw new DraleliaCalculationStoppedException(WallResult.Error);

                if (SLSSecondWallResult.Error != DraleliaKernelErrorType.NoError)
                {
                    // Before throwing, the head wall's existing Kranz results are marked as not
                    // calculated.
                    WallResult.KranzResults.CalculationDone = false;
                    throw new DraleliaCalculationStoppedException(SLSSecondWallResult.Error);
                }

                // Head-wall Kranz uses the anchor wall's elements and its tie-rod elevation
                // ZAnchorWall.
                WallResult.KranzResults = GetKranzResults(StressGenerator, WallElementItems, 
                                                           _anchorWallCase.WallElementItems, 
                                                           WallDisplayType.HeadWall, PartialFactors, 
                                                           ClassicalGlobalEquilibriumResults, 
                                                           _draleliaScenario.TieRods.ZAnchorWall);

                // Mirrors the head-wall call with the roles swapped. It still uses the combined
                // case's ULS PartialFactors and the anchor wall's own global equilibrium results.
                SecondWallResult.KranzResults = GetKranzResults(_anchorWallCase.StressGenerator, 
                                                                _anchorWallCase.WallElementItems, 
                                                                WallElementItems, 
                                                                WallDisplayType.AnchorWall, PartialFactors, 
                                                                SecondWallResult.GlobalEquilibriumResults, 
                                                                _draleliaScenario.TieRods.ZHeadWall);

            }
            catch (DraleliaCalculationStoppedException ex)
            {
                // Only Error is set here; no level results are generated after a stop.
                Error = ex.Error;
            }
        }
    }
}
