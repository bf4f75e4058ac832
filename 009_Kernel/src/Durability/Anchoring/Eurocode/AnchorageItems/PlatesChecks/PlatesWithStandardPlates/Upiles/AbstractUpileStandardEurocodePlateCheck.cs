/*
 * Provides the shared suggested-size routine for U-pile standard plates, which the subclasses call
 * from CalculateSuggestedValues. CalculateSuggestedValues_Upiles_Method01 sets the width from
 * BaMin, then the height from 1.5 times the width or the waling SMin bound. It then sets the
 * thickness from a bending-resistance inversion and a nut bound. Each step reads the values
 * written by the step before, so the order of the assignments matters.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.ASD;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;
using Kernel.Durability.Anchoring.Shared;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Upiles
{
    /// <summary>
    /// Abstract class for Upile plate checks
    /// </summary>
    public abstract class AbstractUpileStandardEurocodePlateCheck : AbstractStandardEurocodePlateCheck, IUpileStandardEurocodePlateCheck
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="sheetSection"></param>
        /// <param name="anchorage"></param>
        /// <param name="wallAnchorParameters"></param>
        /// <param name="anchorFixationContext"></param>
        /// <param name="plate"></param>
        /// <param name="gammaFactors"></param>
        public AbstractUpileStandardEurocodePlateCheck(IDurabilityScenario scenario, 
                                                     ISheetSection sheetSection, 
                                                     IAnchorage anchorage, 
                                                     IWallAnchorParameters wallAnchorParameters, 
                                                     IAnchorFixationContext anchorFixationContext, 
                                                     IPlate plate, 
                                                     IGammaFactors gammaFactors) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        /// <summary>
        /// Gets and sets the TaMin2 value.
        /// </summary>
        public double TaMin2 { get; private set; }

        /// <summary>
        /// Implements the interface method to calculate the recommended plate dimensions for Upile sheet piles. 
        /// </summary>
        public void CalculateSuggestedValues_Upiles_Method01()
        {
            // For cases 75b and 76 the width may not fall below Bf plus twice R0, e.g. Bf 0.1 and
            // R0 0.01 give a threshold of 0.12.
            double threshold = SheetSection.Bf + 2 * SheetSection.R0;

            BaSuggested = EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76 ? AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(BaMin, threshold), 3) : AnchorUtilities.RoundUpNumberOfDecimals(BaMin, 3);

            WalingCheck walingCheck = new WalingCheck(_durabilityScenario, WallAnchorParameters.WalingContext, Anchorage, SheetSection);
            
            double valHaMin1 = 1.5 * BaSuggested;
            double valHaMin2 = HaMinForSmaxGreatherThanSmin(walingCheck.SMin);

            // The height is at least 1.5 times the width, e.g. Ba 0.12 gives 0.18, unless the
            // waling SMin needs more.
            HaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(Math.Max(valHaMin1, valHaMin2), 3);

            // When SMin governs, the width is rebuilt as two thirds of the height, again not below
            // the threshold for cases 75b and 76.
            if (valHaMin2 > valHaMin1) 
            {
                BaSuggested = EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76 ? AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(2.0 / 3.0 * HaSuggested, threshold), 3) : AnchorUtilities.RoundUpNumberOfDecimals(2.0 / 3.0 * HaSuggested, 3);
            }

            // Fy depends on thickness, so the thickness is solved with Fy at zero thickness and
            // re-solved once if Fy at the result differs; a change after the second pass is not
            // followed up.
            TaSuggested = CalculateSuggestedValues_Upiles_Method01TaSuggestedCalculation(Plate.SteelGrade.GetFy(0.0));

            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy)
            {
                TaSuggested = CalculateSuggestedValues_Upiles_Method01TaSuggestedCalculation(Plate.SteelGrade.GetFy(TaSuggested));
            }
        }

        private double CalculateSuggestedValues_Upiles_Method01TaSuggestedCalculation(double Fy)
        {
            var taMin = TaMin;
            
            // Inverts a bending resistance with lever L = BaSuggested − DPrime and net width
            // HaSuggested − D: Ta = sqrt(((X + L)² − L²)/3), where X = 1.5·Fed·Gamma0/((Ha −
            // D)·Fy).
            var taMin2 = Math.Sqrt(1.0 / 3.0 * (
                -Math.Pow(BaSuggested - DPrime, 2.0) + Math.Pow(
                    (3.0 * Fed / 2.0) / (HaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy
                    +
                    BaSuggested - DPrime
                    , 2.0)
                )
            );
            
            // Sets a further lower bound on thickness from the nut's Dsg and the plate's D; the
            // routine returns the largest of TaMin, the load-based value and this bound.
            var dimensionOfNut = Math.Sqrt(3) / 2 / Math.Sqrt(2) * (Math.Pow(Plate.Nut.Dsg, 2) - Math.Pow(Plate.D, 2)) / Plate.Nut.Dsg;

            return AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(TaMin, Math.Max(taMin, Math.Max(taMin2, dimensionOfNut))), 3);
        }
    }
}
