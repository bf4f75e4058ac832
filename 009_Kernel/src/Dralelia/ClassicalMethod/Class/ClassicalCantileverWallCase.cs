/*
 * Runs the classical-method equilibrium of a cantilever wall with no anchor. It builds the
 * elements, then grows the element list until the global moment at the bottom is zero, and takes
 * the remaining bottom shear as the counter-reaction Ch at the foot. It optionally lengthens the
 * toe by DeltaF and recomputes the elements upwards from the foot. It then derives the vertical
 * passive part of Ch and stores both result sets in WallResult. A
 * DraleliaCalculationStoppedException is stored in Error, and level results are generated in both
 * outcomes.
 */
using System;
using System.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
   public class ClassicalCantileverWallCase : AbstractClassicalMethodWallCase, IClassicalCantileverWallCase
   {
        #region Constructors
        public ClassicalCantileverWallCase(IDraleliaScenario draleliaScenario, IWall wall,
            DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
            // Moments are referenced to the top of the sheet pile, though the embedded length T is
            // measured from the front ground level.
            ReferenceLevelForMomentsCalculation = Wall.Geometry.ZTopSheetPile;
        }
        #endregion

        #region IClassicalCantileverWallCase Members
        public override void CalculateEquilibrium()
        {
            try
            {
                GenerateCaseResultsElements();
                // Both flags are fixed, so the stress generator is always prepared.
                bool resultOnArea = true;
                bool neglectCohesionIfStressTensionNegative = false;
                if (resultOnArea)
                {
                    StressGenerator = PrepareCalculation(WallElementItems, 
                        PartialFactors,
                        neglectCohesionIfStressTensionNegative);
                }

                // The search runs on the bottom level of the last element and stops when its
                // bottom global moment is zero.
                WallElementItems = GenerateWallElementListToEnsureNullResultValue(
                    StressGenerator,
                    WallElementItems,
                    n => n.GlobalMomentumAtBottomLevel,
                    n => n.BottomResultsLevel.GlobalMomentumAtBottomLevel,
                    n => n.BottomResultsLevel.Z,
                    resultOnArea);

                if (_draleliaScenario.DeltaF > 0)
                {
                    WallElementItems = AddOverLengthForTheCounterReaction(ClassicalGlobalEquilibriumResults,
                        StressGenerator, WallElementItems, DraleliaCalculationMethod.ClassicalMethod);
                }

                ClassicalGlobalEquilibriumResults.Sf = _draleliaScenario.Factors.ClassicalSf;
                ClassicalGlobalEquilibriumResults.DeltaF = _draleliaScenario.DeltaF;
                // T runs from the front ground level to the toe. For example, ground -2 and toe -9
                // give T = 7.
                ClassicalGlobalEquilibriumResults.T = Wall.FrontSideProperties.Soil.GroundLevel.Z0 -
                                                      WallElementItems[WallElementItems.Count - 1].BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.Ch = WallElementItems.Last().BottomResultsLevel.VEd;
                ClassicalGlobalEquilibriumResults.Zc = WallElementItems.Last().BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.ShearFoot = ClassicalGlobalEquilibriumResults.Ch;
                ClassicalGlobalEquilibriumResults.BendingFoot = 0;
                ClassicalGlobalEquilibriumResults.RotationFoot = 0;
                ClassicalGlobalEquilibriumResults.DisplacementFoot = 0;
                ClassicalGlobalEquilibriumResults.AxialLoadFoot = WallElementItems.Last().BottomResultsLevel.NEd;

                // Recomputes the elements from the foot upwards before the vertical equilibrium is
                // read from them.
                WallElementItems = CalculationUpwards(WallElementItems, ClassicalGlobalEquilibriumResults);
                ClassicalVerticalEquilibriumResults = FillVerticalEquilibrium(ClassicalVerticalEquilibriumResults,
                                                                              WallElementItems);
                // The sign flip makes a positive Ch the expected case; a negative value stops the
                // calculation through the catch below.
                ClassicalGlobalEquilibriumResults.Ch = -ClassicalGlobalEquilibriumResults.Ch;
                if (ClassicalGlobalEquilibriumResults.Ch < 0)
                {
                    throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.AnchorIsTooHightSoAbsorbCompletelyTheBlockPropping);
                }    
                // RvdCh comes from Ch and the passive parameters of the last element's right-hand
                // soil layer, and is added to RvdTotal.
                var passiveDeltaPhi = WallElementItems.Last().RightSoilElement.SoilLayer.StaticPassive.DeltaPhi.ToRadians();
                var passivePhi = WallElementItems.Last().RightSoilElement.SoilLayer.PhiD;

                ClassicalVerticalEquilibriumResults.RvdCh = ClassicalGlobalEquilibriumResults.Ch * Math.Tan(passiveDeltaPhi * passivePhi);
                ClassicalVerticalEquilibriumResults.RvdTotal = ClassicalVerticalEquilibriumResults.RvdTotal + ClassicalVerticalEquilibriumResults.RvdCh;

                WallResult.GlobalEquilibriumResults = ClassicalGlobalEquilibriumResults;
                WallResult.VerticalEquilibriumResults = ClassicalVerticalEquilibriumResults;
            }
            catch (DraleliaCalculationStoppedException exception)
            {
                Error = exception.Error;
            }
            // Runs whether the calculation finished or stopped with an error.
            GenerateLevelResults();
        }
        #endregion
   }
}
