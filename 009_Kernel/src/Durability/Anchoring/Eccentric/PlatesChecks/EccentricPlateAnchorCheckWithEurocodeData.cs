/*
 * Eccentric anchor plate check that also meets the Eurocode plate-check contract, so an eccentric
 * plate can be reported through IEurocodePlateCheck. When both fixation references are present,
 * construction sets the hole diameter Plate.D and runs CalculateSuggestedValues. That method
 * chains GetTaSuggested1, GetBaSuggested and, if the width leaves its range, GetTaSuggested2 to
 * size thickness Ta, width Ba and height Ha. The design force Fed feeds both that sizing and the
 * FMVRdValid and LoadsCheck results. Eurocode quantities that are not computed for this plate
 * return fixed values.
 */
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks
{
    public class EccentricPlateAnchorCheckWithEurocodeData : EccentricPlateAnchorCheck, IEurocodePlateCheck
    {
        public EccentricPlateAnchorCheckWithEurocodeData(IDurabilityScenario durabilityScenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(durabilityScenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
            // Sizing needs the fixation's thread diameter and tolerance. Without both fixation
            // references, Plate.D is left as given and the suggested values keep their default of
            // 0.
            if (anchorFixationContext.AnchorFixation != null && anchorage.AnchorContext.AnchorFixation != null)
            {
                // Hole diameter is upset thread diameter plus tolerance, e.g. 45 + 3 = 48.
                Plate.D = anchorFixationContext.AnchorFixation.UpsetThreadDiameter + anchorFixationContext.AnchorFixation.Tolerance;
                CalculateSuggestedValues();
            }
        }

        public override EnumCasePlate Case
        {
            get { return EnumCasePlate.F; }
        }

        public override double Fed
        {
            get
            {
                // Horizontal ULS reaction per anchor, computed with the head wall's main-picker
                // sheet section and WallAnchorParameters.EurocodeCase.
                return AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, WallAnchorParameters.EurocodeCase);
            }
        }

        public bool IsBolt
        {
            get { return false; }
        }

        public override double DPrime
        {
            // Mean of hole and nut diameters, e.g. D = 48 and Dsg = 90 give 0.5 · 138 = 69.
            get { return 0.5 * (Plate.D + Plate.Nut.Dsg); }
        }

        public virtual EnumEurocodeAnchoringCase EurocodeAnchoringCase
        {
            // Virtual so the swivel variant can report its own anchoring case.
            get { return EnumEurocodeAnchoringCase.Double_Case_E_A_E; }
        }

        public bool FMVRdValid { get { return Fed <= FMVRd; } }

        /// <summary>
        /// True only when Fed does not exceed FMVRd and plate punching also holds.
        /// </summary>
        public bool LoadsCheck { get { return FMVRdValid && PlatePunchingValid; } }

        protected double HaMin
        {
            // Minimum plate height is the nut diameter plus one length tolerance on each side,
            // e.g. 90 + 2 · 5 = 100.
            get { return Plate.Nut.Dsg + 2 * Plate.LengthTolerance; }
        }

        public void CalculateSuggestedValues()
        {
            // Thickness comes first because the width formula needs it. Ta is passed through
            // RoundUpNumberOfDecimals and Ba through RoundDownNumberOfDecimals, both at three
            // decimals.
            TaSuggested = AnchorUtilities.RoundUpNumberOfDecimals(GetTaSuggested1(), 3);
            BaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(GetBaSuggested(TaSuggested), 3);
            // A width outside [BaMin, BaMaxValue], on either side, is replaced by BaMaxValue, and
            // the thickness required at that width is computed. Taking the max keeps Ta from
            // falling below the first estimate.
            if (BaSuggested < BaMin || BaSuggested > BaMaxValue)
            {
                BaSuggested = BaMaxValue;
                var f = AnchorUtilities.RoundUpNumberOfDecimals(GetTaSuggested2(BaSuggested), 3);
                TaSuggested = Math.Max(TaSuggested, f);
            }
            // Height does not depend on the load; it is HaMin at three decimals.
            HaSuggested = AnchorUtilities.RoundDownNumberOfDecimals(HaMin, 3);
        }

        private double GetTaSuggested1()
        {
            double a, b, c, d;
            a = TaMinValue1;
            b = AnchorFixationContext.AnchorFixation.UpsetThreadDiameter / 3;
            c = 2 * SheetSection.TfIni;
            // Four lower bounds, and the largest wins: TaMinValue1, a third of the thread
            // diameter, twice TfIni, and √3/(2√2)·(Dsg² − D²)/D. E.g. Dsg = 90 and D = 48 give
            // 5796/48 = 120.75, times ≈ 0.6124, ≈ 73.9.
            d = (Math.Sqrt(3) / 2 / Math.Sqrt(2) * (Math.Pow(Plate.Nut.Dsg, 2) - Math.Pow(Plate.D, 2)) / Plate.D);
            return Math.Max(a, Math.Max(b, Math.Max(c, d)));
        }

        private double GetBaSuggested(double taSugg)
        {
            // a = √(1 + 3(Ta/X)²) − 1 grows with Ta, so a thicker plate needs less width. E.g. Ta
            // = X gives a = 1, hence Ba = D + 1.5·Fed·γ0/(Fy·X).
            var a = Math.Sqrt(1 + 3 * Math.Pow(taSugg / X, 2)) - 1;
            return Plate.D + 1.5 * Fed * GammaFactors.Gamma0 / Plate.Fy / X / a;
        }

        private double GetTaSuggested2(double baSugg)
        {
            // Inverse of GetBaSuggested. Solving Ba − D = 1.5·Fed·γ0/(Fy·X·a) for a, then √(1 +
            // 3(Ta/X)²) = 1 + a for Ta, gives Ta = √(((1 + a)² − 1)·X²/3), the thickness that
            // exactly fits the given width.
            var c = Math.Pow(1 + 1.5 * Fed / (baSugg - Plate.D) / X * GammaFactors.Gamma0 / Plate.Fy, 2) - 1;
            return Math.Sqrt((1.0 / 3.0) * c * Math.Pow(X, 2));
        }

        public double TaSuggested { get; internal set; }

        public double BaSuggested { get; internal set; }

        public double HaSuggested { get; internal set; }

        /// <summary>
        /// The two Eurocode punching conditions map onto the eccentric check's own punching
        /// conditions.
        /// </summary>
        public bool FRdL1Valid { get { return PlatePunchingValidCondition1; } }

        public bool FRdL2Valid { get { return PlatePunchingValidCondition2; } }

        /// <summary>
        /// From here on, values not computed for this plate return 0 and their validity flags
        /// return true, so these flags never report a failure.
        /// </summary>
        public double FWMVRd { get { return 0; } }

        public bool FWMVRdValid { get { return true; } }

        public double FPMRd { get { return 0; } }

        public double FPVRd { get { return 0; } }

        public double FMRd { get { return 0; } }

        public bool FMRdValid { get { return true; } }

        public double FVRd { get { return 0; } }

        public bool FVRdValid { get { return true; } }

        public bool FPMRdValid { get { return true; } }

        public bool FPVRdValid { get { return true; } }

        public double ZpileA { get { return 0; } }

        public double ZpileCorbelSide { get { return 0; } }

        public double ZpileL { get { return 0; } }

        public double ZpileBaMin { get { return 0; } }

        public double ZpileE { get { return 0; } }

        public double C { get { return 0; } }

        public double ZpileF { get { return 0; } }

        public double ZpileG { get { return 0; } }

        public double FRdM { get { return 0; } }

        public double Ved { get { return 0; } }

        public bool VedValid { get { return true; } }

        public double VplRd { get { return 0; } }

        public double VplRdDiv2 { get { return 0; } }

        public double Med { get { return 0; } }

        public bool MedValid { get { return true; } }

        public double MplRd { get { return 0; } }

        public double FpEd { get { return 0; } }

        public double FwEd { get { return 0; } }

        public bool CGValid { get { return true; } }

        public bool ShowFMRDAndFvRd { get { return false; } }

        public double GDiffD { get { return 0; } }

        public double CDiffG { get { return 0; } }

        public bool GDiffDValid { get { return true; } }
    }
}
