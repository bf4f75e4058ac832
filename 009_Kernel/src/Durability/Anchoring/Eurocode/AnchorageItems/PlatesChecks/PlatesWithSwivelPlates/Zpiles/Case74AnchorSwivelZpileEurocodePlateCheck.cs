/*
 * Verifies and sizes case 74 swivel plates on Z-piles. LoadsCheck uses Condition1 to choose
 * between the 6.16/6.17 pair and the 6.15 check with the waling check, and MedValid is always
 * required. Suggested sizes come in order: Ba from step 1, Ha from Ba and the waling's SMin, then
 * Ta. When Ta ends below TaLimitValueStep2, Ba is replaced by step 2 while Ha is kept.
 */
using System;
using System.Linq;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Shared;
using Business.Durability.Anchor;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles
{
    /// <summary>
    /// Verification for plates with swivel case 74 = 61, 73, 74
    /// </summary>
    [Serializable]
    public class Case74AnchorSwivelZpileEurocodePlateCheck : AbstractZpileSingleCentricAnchoringSwivelEurocodePlateCheck, ICase74AnchorSwivelZpileEurocodePlateCheck
    {
        #region Constructor & destructors

        public Case74AnchorSwivelZpileEurocodePlateCheck(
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

        /// <summary>
        /// VC:Var Med voor de uitwendige reactie gecomputeerd voor grenstoestand  ultimate (zie 6.17)
        /// </summary>
        public override double Med
        {
            // Moment from FwEd over a quarter of spacing S, floored at zero so negative reactions
            // give no moment.
            get { return Math.Max(0, FwEd / 4.0 * WallAnchorParameters.WalingContext.S); }
        }


        /// <summary>
        /// VC:Var Ved voor de uitwendige reactie gecomputeerd voor grenstoestand  ultimate (zie 6.16)
        /// </summary>
        public override double Ved
        {
            // Half of FwEd, floored at zero.
            get { return Math.Max(0, FwEd / 2.0); }
        }

        #endregion

        /// <summary>
        /// EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override bool LoadsCheck
        {
            get { return Condition1 ? FMRdValid && FVRdValid && MedValid : FMVRdValid && FWMVRdValid && MedValid; }
        }


        public override void CalculateSuggestedValues()
        {
            // Unlike the U-pile case, Ba comes from BaZpileStep1 without rounding here.
            BaSuggested = BaZpileStep1(EurocodeAnchoringCase);

            var tempWalingCheck = new Kernel.Durability.Anchoring.ASD.WalingCheck(_durabilityScenario, WallAnchorParameters.WalingContext, Anchorage, SheetSection, null);

            double a = 1.5 * BaSuggested;
            double b = HaMinForSmaxGreatherThanSmin(tempWalingCheck.SMin);
            HaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(Math.Max(a, b), 3);

            if (b > a) { BaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(2.0 / 3.0 * HaSuggested, 3); }

            TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(0.0));
            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy) { TaSuggested = CalculateSuggestedValuesTaSuggestedCalculation(Plate.SteelGrade.GetFy(TaSuggested)); }

            // Runs after Ta because step 2 needs the final TaSuggested; Ha is not recomputed for
            // the new Ba.
            if (TaSuggested < Constants.TaLimitValueStep2) { BaSuggested = BaZpileStep2(TaSuggested, SheetSection, EurocodeAnchoringCase); }
        }


        /// <summary>
        /// Takes the maximum of TaMin, the governing plate requirement, the root e and the linear
        /// term f.
        /// </summary>
        private double CalculateSuggestedValuesTaSuggestedCalculation(double Fy)
        {
            double a = TaMin;
            // Same bending inversion as for U-piles, but with ZpileG in place of BaSuggested.
            double b = Math.Sqrt(Fed / 2.0 * (2.0 * ZpileG - Plate.Swivel.Bsp - Plate.D) / (HaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy);
            double c = Math.Sqrt(3.0) / 2.0 * Fed / HaSuggested * GammaFactors.Gamma0 / Fy;
            // Solves FMVRd = Fed for Ta. With k = Fed·Gamma0 / (Ha·Fy), Ta² = 3k²/4 + k·(Bsp −
            // ZpileG)² / (2·(Bsp − D)).
            double d = Math.Sqrt(Fed / 2.0 / HaSuggested * GammaFactors.Gamma0 / Fy * (3.0 * Fed / 2.0 / HaSuggested * GammaFactors.Gamma0 / Fy + Math.Pow(Plate.Swivel.Bsp - ZpileG, 2.0) / (Plate.Swivel.Bsp - Plate.D)));

            double L = Plate.Swivel.Bsp;
            // Repeats Condition1 on the plate's current Bsp, so b/c apply when it holds and d
            // otherwise.
            double test = L <= ZpileG || (Plate.Swivel.Bsp > ZpileG && ZpileG - Plate.D >= Math.Sqrt(2.0) * (L - ZpileG)) ? Math.Max(b, c) : d;

            double t1 = BaSuggested - Plate.D;
            double t2 = 4.0 * C * Plate.E;
            double t3 = 4.0 * Math.Pow(C, 2.0) * Plate.E * (1.0 - Plate.E / (BaSuggested - Plate.D)) - FwEd * WallAnchorParameters.WalingContext.S * GammaFactors.Gamma0 / Fy;

            // Positive root of t1·Ta² + t2·Ta + t3 = 0. A negative discriminant gives 0, which
            // removes this term.
            double e = Math.Pow(t2, 2.0) - 4.0 * t1 * t3 < 0 ? 0.0 : (-t2 + Math.Sqrt(Math.Pow(t2, 2.0) - 4.0 * t1 * t3)) / 2.0 / t1;
            double f = 1.0 / (BaSuggested - Plate.D) * (Math.Sqrt(3.0) * Fed * GammaFactors.Gamma0 / Fy - 2.0 * Plate.E * C);

            // Writes TaSuggested directly as well; the caller overwrites it with the rounded
            // return value.
            TaSuggested = Math.Max(a, Math.Max(test, Math.Max(e, f)));
            return AnchorUtilities.RoundUpNumberOfDecimals(TaSuggested, 3);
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
