/*
 * Checks an anchor plate on a sheet pile wall. It works from the sheet section, anchorage, wall
 * parameters, fixation context, plate and gamma factors given to the constructor. From these it
 * derives limits on the plate's Ba, Ta and Ha, its shear and bending resistances and Z-pile
 * geometry, and compares them with design loads read from the scenario. The constructor sets the
 * plate's hole diameter D from the fixation and then calls the abstract CalculateSuggestedValues,
 * which subclasses implement to fill TaSuggested, BaSuggested and HaSuggested. Nearly every result
 * is a computed property evaluated on each read, so later changes to Plate, SheetSection or
 * Anchorage show up at once. Valid joins the dimension checks with the subclass's LoadsCheck.
 */
using System;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates.Zpiles;
using Kernel.Durability.Anchoring.Shared;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Common;
using Common.Enums;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks
{
    public abstract class AbstractEurocodePlateCheck : IEurocodePlateCheck
    {
        #region Global variables
        #region Common variables
        /// <summary>
        /// Inside this class the scenario feeds only Fed, FpEd and FwEd, which read the main
        /// section of its head wall.
        /// </summary>
        protected IDurabilityScenario _durabilityScenario;

        #endregion
        #endregion

        #region Constructor

        public AbstractEurocodePlateCheck(IDurabilityScenario durabilityScenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters,  IAnchorFixationContext anchorFixationContext,  IPlate plate, IGammaFactors gammaFactors)
        {
            _durabilityScenario = durabilityScenario;
            SheetSection = sheetSection;
            GammaFactors = gammaFactors;
            AnchorFixationContext = anchorFixationContext;
            Anchorage = anchorage;
            WallAnchorParameters = wallAnchorParameters;
            Plate = plate;
            // D and the suggestions are set only when both the context and the anchorage's own
            // context carry a fixation; otherwise this constructor leaves Plate.D as it was.
            // CalculateSuggestedValues runs here, before any derived constructor body.
            if (anchorFixationContext.AnchorFixation != null && anchorage.AnchorContext.AnchorFixation != null)
            {
                // The hole diameter is the upset thread diameter plus tolerance, e.g. 0.060 +
                // 0.003 gives D = 0.063. VplRd and Wpl then subtract this D from Ba.
                Plate.D = anchorFixationContext.AnchorFixation.UpsetThreadDiameter + anchorFixationContext.AnchorFixation.Tolerance;
                CalculateSuggestedValues();
            }
        }

        #endregion

        #region Properties

        public IPlate Plate { get; }
        public ISheetSection SheetSection { get; set; }
        public IWallAnchorParameters WallAnchorParameters { get; }
        public IAnchorage Anchorage { get; set; }

        public virtual double FRdM { get; }
        public IGammaFactors GammaFactors { get; }
        public IAnchorFixationContext AnchorFixationContext { get; set; }
        public virtual double FPMVRd { get; }
        public virtual double FWMVRd { get; }

        public double TaSuggested { get; internal set; }
        public double BaSuggested { get; internal set; }
        public double HaSuggested { get; internal set; }
        /// <summary>
        /// The comparison is exactly against 0, so any non-zero design load, however small, makes
        /// the check needed.
        /// </summary>
        public bool Needed { get { return Fed != 0; } }
        /// <summary>
        /// Both the geometry (Ba, Ha, Ta) and the subclass's LoadsCheck must pass.
        /// </summary>
        public bool Valid { get { return DimensionsValid && LoadsCheck; } }

        #endregion


        #region Basic

        #region Ba

        /// <summary>
        /// Overriding this factor changes both the default BaMin and the first term of
        /// BaZpileStep1.
        /// </summary>
        public virtual double kBaMin { get { return Constants.kBaMinValue08; } }
        public virtual double BaMin
        {
            get
            {
                // Without a section the minimum is 0, so any Ba passes BaValid.
                if (SheetSection == null)
                    return 0;
                // On Z piles, cases 74 and 74_Swivel use a fixed 0.8·Bf and cases 75a/75b use Bf +
                // 2·R0; neither applies kBaMin.
                if (SheetSection.Type == SheetPileType.ZPile)
                {

                    if ((new[] { EnumEurocodeAnchoringCase.Case74, EnumEurocodeAnchoringCase.Case74_Swivel }).Contains(EurocodeAnchoringCase)) { return 0.8 * SheetSection.Bf; }
                    if ((new[] { EnumEurocodeAnchoringCase.Case75a, EnumEurocodeAnchoringCase.Case75b }).Contains(EurocodeAnchoringCase)) { return SheetSection.Bf + 2 * SheetSection.R0; }
                }

                // For other section types, cases 75a/75b take the larger of kBaMin·Bf and Bf +
                // 2·R0, e.g. Bf = 0.3, R0 = 0.02, kBaMin = 0.8 gives max(0.24, 0.34) = 0.34.
                if (EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b)
                {
                    return Math.Max(kBaMin * SheetSection.Bf, SheetSection.Bf + 2 * SheetSection.R0);
                }
                return kBaMin * SheetSection.Bf;
            }
        }

        public virtual bool BaValid { get { return Plate.Ba >= BaMin; } }

        public bool DimensionsValid { get { return BaValid && HaValid && TaValid; } }

        #endregion

        #region Ta

        public virtual double TaMin
        {
            get
            {
                // For section type 0 in Double_Case_C_A_E with an anchor fixation and a front or a
                // back plate, the minimum is max(Plate.Da/3, 2·Tf). This uses the plate's Da and
                // the current Tf rather than the fixation's diameter and TfIni.
                if (SheetSection?.Type == 0 && WallAnchorParameters?.EurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E) 
                {
                    if (Anchorage?.AnchorFixationType == EccentricDetailsDisplayType.Anchor && Anchorage.AnchorContext.FrontPlate != null)
                    {
                        var a = Plate.Da / 3;
                        var b = SheetSection.Tf * 2;
                        return Math.Max(a, b);
                    }
                }
                if (SheetSection?.Type == 0 && WallAnchorParameters?.EurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E)
                {
                    if (Anchorage?.AnchorFixationType == EccentricDetailsDisplayType.Anchor && Anchorage.AnchorContext.BackPlate != null)
                    {
                        var a = Plate.Da / 3;
                        var b = SheetSection.Tf * 2;
                        return Math.Max(a, b);
                    }
                }
                // Otherwise the minimum is max(upset thread diameter / 3, 2·TfIni), e.g. 0.060/3 =
                // 0.020 against 2·0.012 = 0.024 gives 0.024. With no section or no fixation it is
                // 0.
                if (SheetSection == null || AnchorFixationContext.AnchorFixation == null)
                    return 0;
                return Math.Max(AnchorFixationContext.AnchorFixation.UpsetThreadDiameter / 3, 2 * SheetSection.TfIni);

            }
        }
        public bool TaValid { get { return Plate.Ta >= TaMin; } }

        #endregion

        #region Ha

        public virtual double HaMax
        {
            get
            {
                // Every branch yields 1.5·Plate.Ba, e.g. Ba = 0.2 allows Ha up to 0.3. The Z-pile
                // swivel subclass overrides this with 2.5·Ba.
                if (SheetSection?.Type == SheetPileType.ZPile)
                {
                    if ((new[] { EnumEurocodeAnchoringCase.Case74, EnumEurocodeAnchoringCase.Case74_Swivel }).Contains(EurocodeAnchoringCase))
                    {
                        return 1.5 * Plate.Ba;
                    }
                    return 1.5 * Plate.Ba;
                }
                return 1.5 * Plate.Ba;
            }
        }
        /// <summary>
        /// Only an upper bound on Ha is tested here.
        /// </summary>
        public bool HaValid { get { return Plate.Ha <= HaMax; } }

        #endregion

        #endregion

        public double C
        {
            get
            {
                // On a Z pile in case 74 the section's C_Plate applies to a bolt, or to the anchor's
                // front plate when one is set.
                if (SheetSection?.Type == 0 && WallAnchorParameters?.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case74 && (Anchorage?.AnchorFixationType == EccentricDetailsDisplayType.Bolt||(Anchorage?.AnchorFixationType == EccentricDetailsDisplayType.Anchor && Anchorage.AnchorContext.FrontPlate?.Equals(Plate) == true)))
                    
                    return SheetSection.C_Plate;
                // Otherwise C comes from the fixation. It is 0 without one, which removes the
                // 2·E·C term from VplRd and the C·E term from Wpl.
                if (AnchorFixationContext.AnchorFixation == null)
                    return 0;
                return AnchorFixationContext.AnchorFixation.C;
            }
        }

        public double E { get {
                // Like C, E is 0 when there is no fixation. It also feeds ZpileE and hence ZpileG.
                if (AnchorFixationContext.AnchorFixation == null)
                    return 0;
                return AnchorFixationContext.AnchorFixation.E;
                } }
        public virtual double Ved { get; }
        public virtual double VplRd
        {
            get
            {
                // Net area (Ba − D)·Ta plus 2·E·C, times Fy/√3/Gamma0, e.g. Ba = 0.2, D = 0.06, Ta
                // = 0.03, E·C = 0, Fy = 355e6, Gamma0 = 1 gives 0.0042·355e6/1.732 ≈ 8.61e5.
                return ((Plate.Ba - Plate.D) * Plate.Ta + 2 * E * C) * Plate.Fy / Math.Sqrt(3) / GammaFactors.Gamma0;
            }
        }
        /// <summary>
        /// This is the threshold at which MplRd switches from the full plastic moment to the
        /// reduced one.
        /// </summary>
        public virtual double VplRdDiv2 { get { return 0.5 * VplRd; } }
        public virtual double Med { get; }
        public virtual double MplRd
        {
            get
            {
                // Ved is 0 unless a subclass overrides it, so the base class always takes this
                // branch. Above the threshold, the factor 1 − (2·Ved/VplRd − 1)² applies, e.g. Ved
                // = 0.75·VplRd gives 0.75 and Ved = VplRd gives 0.
                if (Ved <= VplRdDiv2)
                    return Wpl * Plate.Fy / GammaFactors.Gamma0;
                return (1 - Math.Pow(2 * Ved / VplRd - 1, 2)) * Wpl * Plate.Fy / GammaFactors.Gamma0;
            }
        }
        /// <summary>
        /// With C·E = 0 only the rectangle term remains, e.g. 0.25·0.14·0.03² = 3.15e-5. When Ba
        /// equals D and C·E is non-zero, the division by (Ba − D) gives an infinite term.
        /// </summary>
        public virtual double Wpl { get { return 0.25 * (Plate.Ba - Plate.D) * Math.Pow(Plate.Ta, 2) + C * E * (Plate.Ta - C * E / (Plate.Ba - Plate.D) + C); } }

        public double D
        {
            get { return Plate.D; }
        }

        /// <summary>
        /// Unlike the null-conditional reads in TaMin and C, this requires WallAnchorParameters to
        /// be set.
        /// </summary>
        public EnumEurocodeAnchoringCase EurocodeAnchoringCase { get { return WallAnchorParameters.EurocodeCase.Case; } }
        /// <summary>
        /// Uses the per-bolt reaction when IsBolt is true, otherwise the per-anchor one. Both use
        /// the head wall's main section and the anchorage's head-wall case, not the SheetSection
        /// passed to the constructor.
        /// </summary>
        public virtual double Fed { get { return IsBolt ? AnchorUtilities.ReactionUlsHorizontalPerBolt(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase) : AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase); } }
        /// <summary>
        /// FpEd is compared in FPMRdValid and FPVRdValid, and FwEd in FWMVRdValid.
        /// </summary>
        public virtual double FpEd { get { return AnchorUtilities.ReactionUlsHorizontalPerAnchorAppliedOnThePile(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase); } }
        public virtual double FwEd { get { return AnchorUtilities.ReactionUlsHorizontalPerAnchorAppliedOnThewaling(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase); } }
        /// <summary>
        /// This is false unless a subclass overrides it, so Fed defaults to the per-anchor
        /// reaction.
        /// </summary>
        public virtual bool IsBolt { get; }
        /// <summary>
        /// These resistances are 0 unless overridden, so their Valid flags hold only for loads at
        /// or below 0.
        /// </summary>
        public virtual double FPMRd { get; }
        public virtual double FPVRd { get; }
        public virtual double FMRd { get; }
        public virtual double FVRd { get; }

        #region Zpile

        /// <summary>
        /// Example: Ta = 0.025 gives √25 − 0.5 = 4.5, i.e. 0.0045. Ta = 0.010 gives 2.66, which is
        /// raised to 3, i.e. 0.003.
        /// </summary>
        public double ZpileA { get { return Math.Max(3, Math.Sqrt((Plate.Ta * 1000)) - 0.5) / 1000; } }
        /// <summary>
        /// 2·A/√2 equals √2·A, e.g. 0.0045 gives about 0.00636.
        /// </summary>
        public double ZpileCorbelSide { get { return 2 * ZpileA / Math.Sqrt(2); } }
        /// <summary>
        /// The result is capped at 0.1·Ba, e.g. 0.00636 + 0.015 = 0.0214 against 0.1·0.2 = 0.02
        /// gives 0.02.
        /// </summary>
        public double ZpileL { get { return Math.Min(ZpileCorbelSide + 0.015, 0.1 * Plate.Ba); } }
        public double ZpileE{ get { return E; } }
        public double ZpileF { get { if (SheetSection == null) { return 0; } else { return SheetSection.Bf; } } }
        /// <summary>
        /// This is the flange width minus E, and it is 0 − E without a section. CGValid, GDiffD and
        /// CDiffG all build on it.
        /// </summary>
        public double ZpileG { get { return ZpileF - ZpileE; } }
        public virtual double ZpileBaMin { get; }

        #region Plates positionned on Z pile inner laces or outerlaces

        #region Ba detailed

        #region Step 1
        public double BaZpileStep1(EnumEurocodeAnchoringCase eurocodeAnchoringCase)
        {
            if (SheetSection == null) { return 0; }
            // Step 1 uses this fixed offset, while step 2 derives its offset from the suggested
            // Ta.
            var baP1 = 19.3e-3;
            var kBafBf = kBaMin * SheetSection.Bf;
            var kBafBf10a = 10 * baP1;
            var kBafBf3 = ZpileF + 2 * baP1;
            var kBafBf3_2 = SheetSection.Bf + 2 * SheetSection.R0;
            if (eurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a || eurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b)
            {
                // Takes the largest candidate, rounded up to three decimals, e.g. Bf = 0.3, kBaMin
                // = 0.8 gives max(0.24, 0.193, 0.3386) = 0.3386, which rounds to 0.339.
                return (Math.Max(kBafBf, Math.Max(kBafBf10a, Math.Max(kBafBf3, kBafBf3_2)))).RoundUpNumberOfDecimals(3);
            }
            return (Math.Max(kBafBf, Math.Max(kBafBf10a, kBafBf3))).RoundUpNumberOfDecimals(3);
        }
        #endregion
        #region Step 2
        public double BaZpileStep2(double taSuggested, ISheetSection sheetSection, EnumEurocodeAnchoringCase eurocodeAnchoringCase)
        {
            if (SheetSection == null) { return 0; }
            // Like ZpileA, the square root is taken of Ta in millimetres and the result brought
            // back to metres.
            var baP2Step1 = (Math.Sqrt(taSuggested * 1000) - .5) / 1000 * Math.Sqrt(2);
            // Example: taSuggested = 0.025 gives 4.5/1000·√2 ≈ 0.00636, so baP2 ≈ 0.0214. With Bf
            // = 0.3 the result is max(0.214, 0.343) = 0.343. Unlike step 1, there is no kBaMin·Bf
            // term.
            var baP2 = .0150 + baP2Step1;
            var kBafBf10a = 10 * baP2;
            var kBafBf3 = ZpileF + 2 * baP2;
            var kBafBf3_2 = SheetSection.Bf + 2 * SheetSection.R0;
            if (eurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75a || eurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b)
            {
                return (Math.Max(kBafBf10a, Math.Max(kBafBf3, kBafBf3_2))).RoundUpNumberOfDecimals(3);
            }
            return (Math.Max(kBafBf10a, kBafBf3)).RoundUpNumberOfDecimals(3);
        }
        

        #endregion

        #endregion

        public bool CGValid { get { return Plate.Swivel.Bsp <= ZpileG; } }
        public double GDiffD { get { return ZpileG - Plate.D; } }
        /// <summary>
        /// This is the excess of swivel width over G times √2, clamped at 0, e.g. Bsp = 0.25, G =
        /// 0.22 gives 0.0424. When CGValid holds it is 0, so GDiffDValid then needs G &lt; D.
        /// </summary>
        public double CDiffG { get { return Math.Max(Math.Sqrt(2) * (Plate.Swivel.Bsp - ZpileG), 0); } }
        public bool GDiffDValid { get { return ZpileG - Plate.D < CDiffG; } }

        /// <summary>
        /// The expression simplifies to CGValid || !GDiffDValid.
        /// </summary>
        public bool ShowFMRDAndFvRd { get { return CGValid || (!CGValid && !GDiffDValid); } }
        #endregion
        #endregion
        

        #region Internal

        public virtual bool FMVRdValid { get { return Fed <= FMVRd; } }
        public bool FWMVRdValid { get { return FwEd <= FWMVRd; } }
        public abstract void CalculateSuggestedValues();
        public bool FRdL1Valid { get { return Fed <= FRdL1; } }
        /// <summary>
        /// This compares the two ring resistances with each other rather than with Fed.
        /// </summary>
        public bool FRdL2Valid { get { return FRdL1 <= FRdL2; } }
        public virtual bool FMRdValid { get { return Fed <= FMRd; } }
        public virtual bool FVRdValid { get { return Fed <= FVRd; } }
        public bool FPMRdValid { get { return FpEd <= FPMRd; } }
        public bool FPVRdValid { get { return FpEd <= FPVRd; } }
        public bool MedValid { get { return Med <= MplRd; } }
        public bool VedValid { get { return Ved <= VplRd; } }
        public double HaMinForSmaxGreatherThanSmin(double smin) {
            // The minimum Ha is smin plus a fixed 0.060, e.g. smin = 0.1 gives 0.16.
            return smin + 60e-3;
        }

        public abstract double DPrime { get; }
        public abstract double FMVRd { get; }
        public abstract double FRdL1 { get; }
        public abstract double FRdL2 { get; }
        /// <summary>
        /// Valid uses this together with DimensionsValid.
        /// </summary>
        public abstract bool LoadsCheck { get; }
        #endregion
    }
}
