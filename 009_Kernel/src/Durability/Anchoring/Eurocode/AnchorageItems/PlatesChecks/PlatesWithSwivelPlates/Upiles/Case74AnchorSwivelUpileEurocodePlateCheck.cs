/*
 * Suggests and verifies swivel-plate sizes for U-pile anchorings, one class for case 74 and one
 * for case 75. CalculateSuggestedValues must set width Ba first, then height Ha from Ba, then
 * thickness Ta, because each Ta formula reads BaSuggested and HaSuggested. Ta is sized first with
 * the yield strength for zero thickness. If the steel grade gives a different strength at the
 * suggested thickness, Ta is sized once more with that strength. Only case 74 adds the waling
 * resistance FWMVRd to LoadsCheck and lets the waling's minimum spacing raise Ha.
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

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Upiles
{
    /// <summary>
    /// Verification for plates with swivel case 74 = 61, 73, 74
    /// </summary>
    [Serializable]
    public class Case74AnchorSwivelUpileEurocodePlateCheck : AbstractSwivelPlateEurocodePlateCheck, ICase74AnchorSwivelUpileEurocodePlateCheck
    {
        public Case74AnchorSwivelUpileEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
        )
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { }

        #region Results

        /// <summary>
        /// EN1993-1-1 Formule 6.23 & H.4.8 => zie documentatie voor berekening in de ontkoppelde toestand
        /// </summary>
        public override double FWMVRd
        {
            // Resistance grows with Ta and shrinks with spacing S. Example: S = 10, Ta = 10 gives
            // sqrt(100 + 300) = 20, so the bracket is -10 + 20 = 10 and the result is 6.667 · (Ba
            // − D) · Fy / Gamma0.
            get { return 2.0 / 3.0 * (-WallAnchorParameters.WalingContext.S + Math.Sqrt(Math.Pow(WallAnchorParameters.WalingContext.S, 2.0) + 3.0 * Math.Pow(Plate.Ta, 2.0))) * (Plate.Ba - Plate.D) * Plate.Fy / GammaFactors.Gamma0; }
        }

        #endregion

        #region Result results

        /// <summary>
        /// EN1993-1-1 5.4.6 (2)
        /// </summary>
        public override bool LoadsCheck
        {
            // All three flags must hold, so the plate has to pass bending, shear and the waling
            // check.
            get { return FPMRdValid && FPVRdValid && FWMVRdValid; }
        }



        /// <summary>
        /// This method is true if the "CurrentObject" analysed is a bolt analysed
        /// ei. this is for a bolt, false for a standard anchoring
        /// </summary>
        public override bool IsBolt
        {
            get { return false; }
        }

        #endregion

        #region Suggested values

        /// <summary>
        /// Order matters: the Ta step reads BaSuggested and HaSuggested, so it has to run last.
        /// </summary>
        public override void CalculateSuggestedValues()
        {
            // Ba is rounded up to three decimals, so it never falls below BaMin.
            BaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(BaMin, 3);

            // A waling check is built here only to read its SMin, which feeds the minimum height
            // below.
            var tempWalingCheck = new Kernel.Durability.Anchoring.ASD.WalingCheck(_durabilityScenario, WallAnchorParameters.WalingContext, Anchorage, SheetSection, null);

            double a = 1.5 * BaSuggested;
            double b = HaMinForSmaxGreatherThanSmin(tempWalingCheck.SMin);
            // Ha is the larger of 1.5·Ba and the height that keeps Smax above SMin, rounded down
            // to three decimals. Example: Ba = 0.2 gives a = 0.3; if b = 0.36, then Ha = 0.36.
            HaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(Math.Max(a, b), 3);

            // When the spacing governs, Ba is recomputed as 2/3·Ha so the 1.5 ratio holds again.
            // In the example above Ba becomes 0.24.
            if (b > a) { BaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(2.0 / 3.0 * HaSuggested, 3); }

            TaSuggested = CalculateSuggestedValuesTaSuggestedValues(Plate.SteelGrade.GetFy(0.0));
            // There is one correction pass only. If Fy at the new Ta differs once more, it is not
            // iterated further.
            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy) { TaSuggested = CalculateSuggestedValuesTaSuggestedValues(Plate.SteelGrade.GetFy(TaSuggested)); }
        }


        /// <summary>
        /// Returns the thickest of the required thicknesses, rounded up to three decimals.
        /// </summary>
        private double CalculateSuggestedValuesTaSuggestedValues(double Fy)
        {
            double a = TaMin;

            // This is the Ta at which plate bending resistance equals FpEd, solved from the
            // formula's 2·Ta² term. A negative root argument, for example when 2·Ba < Bsp + D,
            // yields NaN.
            double b = Math.Sqrt(FpEd / 2.0 * (2.0 * BaSuggested - Plate.Swivel.Bsp - Plate.D) / (HaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy);
            // NaN becomes 0 so that this requirement drops out of the maximum instead of poisoning
            // it.
            if (double.IsNaN(b)) { b = 0.0; }

            // This is the thickness demanded by shear, linear in FpEd / Ha.
            double c = Math.Sqrt(3.0) / 2.0 * FpEd / HaSuggested * GammaFactors.Gamma0 / Fy;
            if (double.IsNaN(c)) { c = 0.0; }

            // Obtained by solving FWMVRd = FwEd for Ta. With k = FwEd·Gamma0 / ((Ba − D)·Fy), Ta²
            // = 3k²/4 + k·S.
            double d = Math.Sqrt(3.0 / 4.0 * Math.Pow(FwEd / (BaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy, 2.0) + WallAnchorParameters.WalingContext.S * FwEd / (BaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy);
            if (double.IsNaN(d)) { d = 0.0; }

            return AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(TaMin, Math.Max(a, Math.Max(b, Math.Max(c, d)))), 3);
        }

        #endregion
    }

    /// <summary>
    /// Verification for plates with swivel case 75
    /// </summary>
    [Serializable]
    public class Case75SwivelUpileEurocodePlateCheck : AbstractSwivelPlateEurocodePlateCheck, ICase75SwivelUpileEurocodePlateCheck
    {
        /// <summary>
        /// Checks case 75 U-pile swivel plates. Only plate bending and shear are checked, and Ha
        /// does not depend on the waling.
        /// </summary>
        public Case75SwivelUpileEurocodePlateCheck(
            IDurabilityScenario scenario,
            ISheetSection sheetSection,
            IAnchorage anchorage,
            IWallAnchorParameters wallAnchorParameters,
            IAnchorFixationContext anchorFixationContext,
            IPlate plate,
            IGammaFactors gammaFactors
        )
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors) { }

        #region Results

        /// <summary>
        /// EN-1993 H.4.7
        /// Op basis het aluminium er kan geen contact optreden tussen wal en anker => anker is niet uitgewaaierd!
        /// </summary>
        public override double kBaMin
        {
            get
            {
                // Cases 75b and 76 with swivel take the kBaMinValue1 constant; every other case
                // takes kBaMinValue08.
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
            get { return FPMRdValid && FPVRdValid; }
        }

        #endregion

        #region Suggested values

        public override void CalculateSuggestedValues()
        {
            // BspMax is the flange width plus twice R0.
            double BspMax = SheetSection.Bf + 2 * SheetSection.R0;

            // For 75b and 76 with swivel the plate must be at least BspMax wide as well as at
            // least BaMin.
            BaSuggested = EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b_Swivel || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76_Swivel ? AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(BaMin, BspMax), 3) : AnchorUtilities.RoundUpNumberOfDecimals(BaMin, 3);
            // Ha here always follows Ba at 1.5 times, rounded down.
            HaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(1.5 * BaSuggested, 3);

            TaSuggested = CalculateSuggestedValuesTaSuggestedValues(Plate.SteelGrade.GetFy(0.0));
            if (Math.Abs(Plate.SteelGrade.GetFy(TaSuggested) - Plate.SteelGrade.GetFy(0.0)) > Constants.DoubleAccuracy) { TaSuggested = CalculateSuggestedValuesTaSuggestedValues(Plate.SteelGrade.GetFy(TaSuggested)); }
        }


        /// <summary>
        /// The same bending and shear thickness requirements as in case 74, using Fed, without the
        /// waling term.
        /// </summary>
        private double CalculateSuggestedValuesTaSuggestedValues(double Fy)
        {
            double a = TaMin;

            double b = Math.Sqrt(Fed / 2.0 * (2.0 * BaSuggested - Plate.Swivel.Bsp - Plate.D) / (HaSuggested - Plate.D) * GammaFactors.Gamma0 / Fy);
            double c = Math.Sqrt(3.0) / 2.0 * Fed / HaSuggested * GammaFactors.Gamma0 / Fy;

            return AnchorUtilities.RoundUpNumberOfDecimals(Math.Max(a, Math.Max(b, c)), 3);
        }

        /// <summary>
        /// This method is true if the "CurrentObject" analysed is a bolt analysed
        /// ei. this is for a bolt, false for a standard anchoring
        /// </summary>
        public override bool IsBolt
        {
            get { return false; }
        }

        #endregion
    }
}
