/*
 * Verifies and sizes case 75 swivel plates on Z-piles, with no waling term. Condition1 chooses
 * between the 6.16/6.17 pair and 6.15 in LoadsCheck. Suggestions run Ba from step 1, then Ha =
 * 1.5·Ba, then Ta with one yield-strength correction. If Ta is below TaLimitValueStep2, Ba is then
 * replaced by step 2.
 */
using System;
using System.Linq;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;
using Kernel.Durability.Anchoring.Shared;
using Business.Durability.Anchor;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles
{
    /// <summary>
    /// Verification for plates with swivel case 75
    /// </summary>
    [Serializable]
    public class Case75SwivelZpileEurocodePlateCheck : AbstractZpileSingleCentricAnchoringSwivelEurocodePlateCheck, ICase75SwivelZpileEurocodePlateCheck
    {
        #region Constructor & destructors

        public Case75SwivelZpileEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
        )
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { }

        #endregion

        #region Results

        public override double kBaMin
        {
            get
            {
                // Same rule as case 75 on U-piles: only 75b and 76 with swivel use kBaMinValue1.
                switch (EurocodeAnchoringCase)
                {
                    case EnumEurocodeAnchoringCase.Case75b_Swivel:
                    case EnumEurocodeAnchoringCase.Case76_Swivel:
                        return Constants.kBaMinValue1;
                    default:
                        return Constants.kBaMinValue08;
                }
            }
        }

        
        /// <summary>
        /// EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override bool LoadsCheck
        {
            // The two branches are exclusive because Condition2, inside FMVRdValid, is false
            // whenever Condition1 holds.
            get { return Condition1 ? FMRdValid && FVRdValid : FMVRdValid; }
        }

        #endregion

        public override void CalculateSuggestedValues()
        {
            BaSuggested = BaZpileStep1(EurocodeAnchoringCase);
            // Ha is tied to Ba at 1.5 times, rounded down to three decimals.
            HaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(1.5 * BaSuggested, 3);

            TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(0.0));
            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy) { TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(TaSuggested)); }

            // Replaces Ba after Ta is final; Ha keeps its value from the first Ba.
            if (TaSuggested < Constants.TaLimitValueStep2) { BaSuggested = BaZpileStep2(TaSuggested, SheetSection, EurocodeAnchoringCase); }
        }


        private double CalculateSuggestedValuesTaSuggestedCalculation(double Fy)
        {
            double a = TaMin;

            // A negative root argument, for example 2·ZpileG < Bsp + D, gives NaN, which the next
            // line turns into 0.
            double b = Math.Sqrt(Fed / 2.0 * (2.0 * ZpileG - Plate.Swivel.Bsp - Plate.D) / (HaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy);
            if (double.IsNaN(b)) { b = 0.0; }

            double c = Math.Sqrt(3.0) * Fed / 2.0 / HaSuggested * GammaFactors.Gamma0 / Fy;
            if (double.IsNaN(c)) { c = 0.0; }

            // Root of FMVRd = Fed solved for Ta. It can be NaN when Bsp equals D or Ha is zero,
            // and is then zeroed.
            double d = Math.Sqrt(Fed / 2.0 / HaSuggested * GammaFactors.Gamma0 / Fy * (3.0 * Fed / 2.0 / HaSuggested * GammaFactors.Gamma0 / Fy + Math.Pow(Plate.Swivel.Bsp - ZpileG, 2.0) / (Plate.Swivel.Bsp - Plate.D)));
            if (double.IsNaN(d)) { d = 0.0; }

            double L = Plate.Swivel.Bsp;
            // The same split as Condition1: max(b, c) when it holds, d otherwise, and TaMin stays
            // the floor.
            double test = L <= ZpileG || (Plate.Swivel.Bsp > ZpileG && ZpileG - Plate.D >= Math.Sqrt(2.0) * (L - ZpileG)) ? Math.Max(b, c) : d;

            return AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(a, test), 3);
        }

        /// <summary>
        /// This method is true if the "CurrentObject" analysed is a bolt analysed
        /// ei. this is for a bolt, false for a standard anchoring
        /// </summary>
        public override bool IsBolt
        {
            get { return false; }
        }
    }
}
