/*
 * Runs the Eurocode 7 equilibrium of a cantilever sheet pile twice: once for the ULS combination
 * with PartialFactors and once for the SLS combination with SlsPartialFactors. For each
 * combination, GetCalculationResults extends the element list down to the level where the global
 * moment at the bottom is zero. It then adds an over-length for the counter reaction, fills the
 * global equilibrium quantities at the toe, and calculates upwards. Finally it compares Ch with
 * the counter-reaction capacity Cmd, which GetCmd sums from the level Zc down to the toe. The
 * seismic coefficient service exists only in seismic scenarios, and GetSigmaHorizontalCmd calls it
 * only under the same flag. A DraleliaCalculationStoppedException ends both combinations and is
 * stored as the case Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Calculation;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    ///<summary>
    /// EurocodeCantileverWallCase represents all the fundamental calculation step for Cantilever wall projects using Eurocode 7 method:
    /// 
    /// Calculation of equilibrium at bottom level of the steel sheet pile= in limit cases for Ultimate Limit State and in normal case for Service Limit State 
    /// 
    /// </summary>
    public class EurocodeCantileverWallCase : AbstractEurocodeMethodWallCase, IEurocodeCantileverWallCase
    {
        public EurocodeCantileverWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
            // Moments are taken about the top of the sheet pile.
            ReferenceLevelForMomentsCalculation = Wall.Geometry.ZTopSheetPile;
            // Outside seismic scenarios the service stays null. This is safe only because
            // GetSigmaHorizontalCmd tests the same SeismicCalculation flag before using it.
            if (_draleliaScenario.SeismicCalculation)
                SeismicCoefficientsService = new SeismicCoefficientsService(Wall.Geometry, Wall.BackSideProperties.Soil.GroundLevel, draleliaScenario.Factors);
        }

        private ISeismicCoefficientsService SeismicCoefficientsService { get; }

        /// <summary>
        /// Calculate calculations cases
        /// </summary>
        public override void CalculateEquilibrium()
        {
            // Elements must be generated first, because both result passes read WallElementItems
            // and SlsWallElementItems. ULS runs before SLS, so a stop during ULS also skips SLS.
            try
            {
                GenerateCaseResultsElements();
                GetCalculationResults(WallResult, WallElementItems, PartialFactors);
                GetCalculationResults(SlsWallResult, SlsWallElementItems, SlsPartialFactors);
            }
            catch (DraleliaCalculationStoppedException ex)
            {
                // The stop cause is copied onto the ULS result only; SlsWallResult is not updated
                // here.
                Error = ex.Error;
                WallResult.Error = Error;
            }

            // Runs outside the try block, so level results are produced even after a stopped
            // calculation.
            GenerateLevelResults();
        }

        private void GetCalculationResults(IDraleliaCaseResult wallResult, List<IWallElement> wallElementItems, IDraleliaFactors partialFactors)
        {
            var ensureAnArrayResult = true;

            // Only the ULS pass allows the generator to create additional elements.
            var generateAdditionalElements = wallResult.Combination == CombinationType.Uls;

            var generator = PrepareCalculation(wallElementItems, partialFactors, generateAdditionalElements);

            // Returns a new list, ending at the element whose bottom global moment reaches zero.
            // The three selectors read that moment from a results level, read it from an element's
            // bottom level, and give that element's bottom elevation Z.
            wallElementItems =
                GenerateWallElementListToEnsureNullResultValue(
                    generator,
                    wallElementItems,
                    resultsLevel => resultsLevel.GlobalMomentumAtBottomLevel,
                    wallElement => wallElement.BottomResultsLevel.GlobalMomentumAtBottomLevel,
                    wallElement => wallElement.BottomResultsLevel.Z, ensureAnArrayResult);

            // Lengthens the wall below the zero-moment point to take the counter reaction. The
            // reassigned list is what every later step reads.
            wallElementItems = AddOverLengthForTheCounterReaction(wallResult.GlobalEquilibriumResults, generator, wallElementItems, DraleliaCalculationMethod.Eurocode7);

            var globalEquilibriumResults = wallResult.GlobalEquilibriumResults;

            // In the SLS combination, the safety factor Sf is fixed at 1.
            if (wallResult.Combination == CombinationType.Sls)
                globalEquilibriumResults.Sf = 1;

            // Zp is the toe elevation, which is the bottom of the last element. Fb is then
            // measured from Z0 down to it. Example: Z0 = -5 and Zp = -11 give Fb = 6; with F0 = 5
            // the ratio is 1.2 and the check passes, while 1.194 rounds to 1.19 and fails.
            globalEquilibriumResults.Zp = wallElementItems.Last().BottomResultsLevel.Z;
            globalEquilibriumResults.Fb = globalEquilibriumResults.Z0 - globalEquilibriumResults.Zp;
            globalEquilibriumResults.RatioFbF0 = globalEquilibriumResults.Fb / globalEquilibriumResults.F0;
            globalEquilibriumResults.EmbedmentLengthCheck = Math.Round(globalEquilibriumResults.RatioFbF0, 2) >= 1.2;
            // T is the embedded depth below the front-side ground level.
            globalEquilibriumResults.T = Wall.FrontSideProperties.Soil.GroundLevel.Z0 - wallElementItems.Last().BottomResultsLevel.Z;

            // The toe is treated as free, so shear, bending, rotation and displacement start at
            // zero. Only the axial load is carried over from the last element.
            globalEquilibriumResults.ShearFoot = 0;
            globalEquilibriumResults.BendingFoot = 0;
            globalEquilibriumResults.RotationFoot = 0;
            globalEquilibriumResults.DisplacementFoot = 0;
            globalEquilibriumResults.AxialLoadFoot = wallElementItems.Last().BottomResultsLevel.NEd;

            // The upward pass starts from these toe values, so they must be set before it runs.
            wallElementItems = CalculationUpwards(wallElementItems, globalEquilibriumResults);

            wallResult.VerticalEquilibriumResults = FillVerticalEquilibrium(wallResult.VerticalEquilibriumResults, wallElementItems);
            // Cmd is summed only from the first element below Zc; its index comes from the upward
            // calculation. Example: Ch = 80 and Cmd = 100 give AlphaChCmd = 0.8, so CheckCh is
            // true.
            globalEquilibriumResults.Cmd = GetCmd(wallElementItems, globalEquilibriumResults.ZcBelowWallElementIndex);
            globalEquilibriumResults.AlphaChCmd = globalEquilibriumResults.Ch / globalEquilibriumResults.Cmd;
            globalEquilibriumResults.CheckCh = globalEquilibriumResults.AlphaChCmd <= 1;
        }

        /// <summary>
        /// Sums four resultants over the elements from the given index to the end: passive on the
        /// right, active on the left, the water difference, and external pressures. If the index is
        /// at or past Count, the loop is skipped and the result is 0. Example: passive 300 with
        /// GammaPb 1.4 gives 214.29; active 50 with GammaPaDst 1.35 gives 67.5; adding ΔU 10 and
        /// external 5 gives Cmd of about 161.79.
        /// </summary>
        private double GetCmd(List<IWallElement> listWallElement, int firstWallElementBelowZc)
        {
            var sumResultantSoilPressure = 0.0;
            var sumStaticResultantSoilPressureDst = 0.0;
            var sumDeltaU = 0.0;
            var sumExternalDistributedPressures = 0.0;
            for (var i = firstWallElementBelowZc; i < listWallElement.Count; i++)
            {
                sumResultantSoilPressure += GetDeltaCounterReaction(listWallElement[i], n => n.RightSoilElement, n => n.StaticPassiveDesign);

                sumStaticResultantSoilPressureDst += GetDeltaCounterReaction(listWallElement[i], n => n.LeftSoilElement, n => n.StaticActiveDesign);                
                sumDeltaU += GetDeltaU(listWallElement[i]);
                sumExternalDistributedPressures += GetExternalDistributedPressures(listWallElement[i]);
            }
            return (sumResultantSoilPressure / _draleliaScenario.Factors.GammaPb - _draleliaScenario.Factors.GammaPaDst * sumStaticResultantSoilPressureDst + sumDeltaU + sumExternalDistributedPressures);
        }

        /// <summary>
        /// Takes the horizontal stress at the element's top and bottom from the chosen side and
        /// pressure parameters. It integrates them as a trapezoid between the element's two
        /// result-level elevations.
        /// </summary>
        private double GetDeltaCounterReaction(IWallElement wallElement, Func<IWallElement, ISoilElement> targetSoilElement, Func<ISoilLayer, IEarthPressureParameters> targetEarthPressureParameters)
        {
            var topResultantHorizontalStresses = GetSigmaHorizontalCmd(wallElement, EnumElementLevel.Top, (n => targetSoilElement(n)), (n => targetEarthPressureParameters(n)));
            var botomResultantHorizontalStresses = GetSigmaHorizontalCmd(wallElement, EnumElementLevel.Bottom, (n => targetSoilElement(n)), n => targetEarthPressureParameters(n));
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(wallElement.TopResultsLevel.Z, wallElement.BottomResultsLevel.Z, topResultantHorizontalStresses, botomResultantHorizontalStresses);
        }

        /// <summary>
        /// Net water force on the element, computed as the right-side resultant minus the left-side
        /// resultant.
        /// </summary>
        private double GetDeltaU(IWallElement wallElement)
        {
            var rightSoilWaterPressure = GetWaterPressure(wallElement.RightSoilElement);
            var leftSoilWaterPressure = GetWaterPressure(wallElement.LeftSoilElement);
            return rightSoilWaterPressure - leftSoilWaterPressure;
        }

        /// <summary>
        /// Resultant of the external horizontal distributed stress, taken as linear between the
        /// element's top and bottom elevations.
        /// </summary>
        private double GetExternalDistributedPressures(IWallElement wallElement)
        {
            var wallTopElevation = wallElement.TopResultsLevel.Z;
            var wallBottomElevation = wallElement.BottomResultsLevel.Z;

            var stressAtTheWallTopElevation = wallElement.TopResultsLevel.ExternalHorizontalDistributedStress;
            var stressAtWallBottomElevation = wallElement.BottomResultsLevel.ExternalHorizontalDistributedStress;

            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(wallTopElevation, wallBottomElevation, stressAtTheWallTopElevation, stressAtWallBottomElevation);
        }

        /// <summary>
        /// Horizontal stress is round(KGamma, 3) × effective vertical stress + round(KC, 3) × CD.
        /// Example: KGamma 2.4567 rounds to 2.457; with σ'v 50, KC 3.1 and CD 10 this gives 122.85
        /// + 31 = 153.85. Any level other than Top or Bottom returns 0.
        /// </summary>
        private double GetSigmaHorizontalCmd(IWallElement wallElement, EnumElementLevel elementLevel, Func<IWallElement, ISoilElement> targetSoilElement, Func<ISoilLayer, IEarthPressureParameters> targetEarthPressureParameters)
        {
            var sigmaHorizontal = 0.0;

            // Both coefficients come from the selected side's soil layer, through the caller's
            // choice of static passive or static active parameters.
            var kGamma = targetEarthPressureParameters(targetSoilElement(wallElement).SoilLayer).KGamma;
            var kC = targetEarthPressureParameters(targetSoilElement(wallElement).SoilLayer).KC;

            // In seismic cases the static coefficients of the passive term, taken on the right
            // (back-side) element, are replaced by the front-side seismic passive coefficients.
            // The active term keeps its static coefficients.
            if (_draleliaScenario.SeismicCalculation && ReferenceEquals(targetSoilElement(wallElement), wallElement.RightSoilElement))
            {
                var seismicCoefficients = SeismicCoefficientsService.GetSeismicCoefficients(_draleliaScenario.SeismicConditions, targetSoilElement(wallElement).SoilLayer, SideType.FrontSide);

                kGamma = seismicCoefficients.Kpgd;
                kC = seismicCoefficients.Kpcd;
            }

            switch (elementLevel)
            {
                case EnumElementLevel.Top:
                    sigmaHorizontal = Math.Round(kGamma, 3) * targetSoilElement(wallElement).TopStressesLevel.
                                                                            VerticalStresses.EffectiveStress +
                                      Math.Round(kC, 3) * targetSoilElement(wallElement).SoilLayer.CD;
                    break;
                case EnumElementLevel.Bottom:
                    sigmaHorizontal = Math.Round(kGamma, 3) * targetSoilElement(wallElement).
                                                                            BottomStressesLevel.VerticalStresses.
                                                                            EffectiveStress +
                                      Math.Round(kC, 3) * targetSoilElement(wallElement).SoilLayer.CD;
                    break;
            }

            return sigmaHorizontal;
        }

        /// <summary>
        /// Water resultant from the design water pressures at the soil element's top and bottom
        /// stress levels.
        /// </summary>
        private double GetWaterPressure(ISoilElement soilElement)
        {
            var topLevel = soilElement.TopStressesLevel.Level;
            var bottomLevel = soilElement.BottomStressesLevel.Level;
            var topStress = soilElement.TopStressesLevel.WaterPressure.DesignValue;
            var bottomStress = soilElement.BottomStressesLevel.WaterPressure.DesignValue;

            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(topLevel, bottomLevel, topStress, bottomStress);
        }
    }
}
