/*
 * Checks a sheet pile at the level of an eccentric anchor. A fixity ratio AlphaEc comes from the
 * wall stiffness Ks, the length L and the distance A to the wall top, and becomes a reduction
 * factor BetaEc that cuts the bending and shear resistances. Resistances use the design yield
 * strength from a DesignSheetSectionEC35 built once in the constructor, and are compared with Fed
 * from a derived class and with the moment and shear in the anchor-point loads. BetaEcAtSomePoint
 * also serves sections elsewhere on the pile, which take the minimum over all anchor levels.
 */
using System;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Shared;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.SheetPileEurocode35Method;

namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks
{
    public abstract class AbstractEccentricSheetPileAnchorageItemsCheck : IAbstractEccentricSheetPileAnchorageItemsCheck
    {
        #region Fields
        /// <summary>
        /// Built only when a section is given; properties that need its Fy return 0 when it is
        /// null.
        /// </summary>
        private DesignSheetSectionEC35 _designSheetSectionEC35;
        private double _ztopWall;
        private IBetaFactors _betaFactors;
        #endregion

        #region Constructor
        public AbstractEccentricSheetPileAnchorageItemsCheck(ISheetSection sheetSection,
                                   IAnchorage anchorage,
                                   IWallAnchorParameters wallAnchorParameters,
                                   IAnchorFixationContext anchorFixationContext,
                                   double ztopWall,
                                   IGammaFactors gammaFactors)
        {
            SheetSection = sheetSection;
            GammaFactors = gammaFactors;
            AnchorFixationContext = anchorFixationContext;
            Anchorage = anchorage;
            WallAnchorParameters = wallAnchorParameters;
            _ztopWall = ztopWall;
            // Beta factors are fixed at (1, 1) for the design section.
            _betaFactors = new BetaFactors(1, 1);
            if (SheetSection != null)
                _designSheetSectionEC35 = new DesignSheetSectionEC35(SheetSection, _betaFactors, GammaFactors);
        }
        #endregion

        #region Properties

        #region Inputs
        public ISheetSection SheetSection { get; set; }
        public IWallAnchorParameters WallAnchorParameters { get; private set; }
        public IAnchorage Anchorage { get; set; }
        public IGammaFactors GammaFactors { get; private set; }
        public IAnchorFixationContext AnchorFixationContext { get; set; }
        public ILoads LoadsAtAnchorPoint => WallAnchorParameters.Load;
        /// <summary>
        /// Always the front plate of the anchor context; its Ha and Ba drive the local resistances.
        /// </summary>
        public IPlate Plate => Anchorage.AnchorContext.FrontPlate;
        /// <summary>
        /// Reaction per metre, used only in BetaEc0AtAnchorPoint; Fed itself is per system or per
        /// bolt.
        /// </summary>
        public double FEdPrime => AnchorUtilities.ReactionUlsHorizontalPerMeter(Anchorage);
        #endregion

        #region 2.2.2.1 Aire equivalente de l'écran
        public double ZtopWall
        {
            get { return _ztopWall; }
        }

        /// <summary>
        /// Distance between the wall top and the anchor head level, taken without sign.
        /// </summary>
        public double A
        {
            get { return Math.Abs(ZtopWall - Anchorage.ZHeadWall); }
        }
        
        public double Ks
        {
            get { return WallAnchorParameters.Ks; }
        }

        /// <summary>
        /// (4·EI/Ks)^¼, e.g. EI = 4000 and Ks = 1000 give 16^¼ = 2; 0 when there is no section or
        /// Ks ≤ 0.
        /// </summary>
        public double L
        {
            get
            {
                if (SheetSection == null || Ks <= 0)
                    return 0;
                return Math.Pow((4 * SheetSection.EI / Ks), 0.25);
            }
        }

        public double ADividedByL
        {
            get
            {
                if (L <= 0)
                    return 0;
                return A / L;
            }
        }

        public bool ADividedByLLessThan1
        {
            get { return ADividedByL < 1; }
        }

        /// <summary>
        /// Both branches give 2·Ks·L at A = L, e.g. Ks = 1000, L = 2 and A = 1 give 1000·(2 + 3)/2
        /// = 2500. When L is 0, ADividedByL returns 0 and the first branch is used.
        /// </summary>
        public double Csym
        {
            get
            {
                return ADividedByLLessThan1 ? Ks * (L + 3 * A) / 2 : 2 * Ks * L;
            }
        }

        public double ADividedByLec
        {
            get
            {
                if (SheetSection == null || SheetSection.Lec <= 0)
                    return 0;
                return A / SheetSection.Lec;
            }
        }

        public bool ADividedByLecLessThan03
        {
            get { return ADividedByLec < 0.3; }
        }

        /// <summary>
        /// Rises linearly from 0.3 at A = 0 to 1 at A = 0.3·Lec and stays 1 beyond, e.g. A/Lec =
        /// 0.15 gives 0.3 + 7·0.15/3 = 0.65.
        /// </summary>
        public double FinalSigma
        {
            get
            {
                if (SheetSection == null || SheetSection.Lec <= 0)
                    return 0;
                return ADividedByLecLessThan03 ?
                    0.3 + (7 * A) / (3 * SheetSection.Lec) : 1;
            }
        }

        /// <summary>
        /// Lies in (0, 1] for positive inputs and falls as Csym grows, e.g. Csym = 2500, FinalSigma
        /// = 1 and Cant = 2500 give 0.5; the guards return 0.
        /// </summary>
        public double AlphaEc
        {
            get
            {
                if (SheetSection == null || FinalSigma <= 0 || SheetSection.Cant <= 0)
                    return 0;
                return 1 / (1 + (Csym) / (FinalSigma * SheetSection.Cant));
            }
        }

        /// <summary>
        /// Scales Fec355 by Fy/355, e.g. Fy = 430 and Fec355 = 710 give 860.
        /// </summary>
        public double Fec
        {
            get
            {
                if (SheetSection == null || SheetSection.Fec355 <= 0)
                    return 0;
                return _designSheetSectionEC35.Fy / 355 * SheetSection.Fec355;
            }
        }

        /// <summary>
        /// √(1 − (1 − AlphaEc)/FinalSigma·FEdPrime/Fec), e.g. AlphaEc = 0.5, FinalSigma = 1 and
        /// FEdPrime/Fec = 0.36 give √0.82 ≈ 0.906. It returns 0 when FinalSigma or Fec is not
        /// positive, which zeroes every resistance multiplied by it.
        /// </summary>
        public double BetaEc0AtAnchorPoint
        {
            get
            {
                if (FinalSigma <= 0 || Fec <= 0)
                    return 0;
                return Math.Sqrt(1 - ((1 - AlphaEc) / FinalSigma) * (FEdPrime / Fec));
            }
        }

        /// <summary>
        /// Interpolates from BetaEc0AtAnchorPoint at the anchor load level up to 1 at Lec/2 away,
        /// and is 1 beyond that or with no section. Example: Lec = 4, BetaEc0 = 0.8 and a level 1
        /// away give slope 0.1 and 0.9.
        /// </summary>
        public double BetaEcAtSomePoint(double level)
        {
            if (SheetSection == null)
                return 1;
            var result = 1.0;
            var l = Math.Abs(LoadsAtAnchorPoint.Z - level);
            if (l > SheetSection.Lec / 2)
            {
                result = 1;
            }
            else
            {
                var pente = (2 / SheetSection.Lec) * (1 - BetaEc0AtAnchorPoint);
                var b0 = BetaEc0AtAnchorPoint;
                result = (pente * l) + b0;
            }
            return result;
        }
        #endregion

        #region 2.2.2.2 Résistances en formules EC1993-5 modifiées sur le Fy et selon EC1993-1

        /// <summary>
        /// Each local resistance uses the front plate's Ha and Ba, AlphaEc and the design Fy;
        /// RRdEcAz takes the smallest of the three.
        /// </summary>
        public double RlRd
        {
            get
            {
                if (SheetSection == null || _designSheetSectionEC35 == null)
                    return 0;
                return GetRlRd(SheetSection.Kl, Plate.Ha, Plate.Ba, AlphaEc, _designSheetSectionEC35.Fy, GammaFactors.Gamma0);
            }
        }

        public double RtwRd
        {
            get
            {
                if (SheetSection == null || _designSheetSectionEC35 == null)
                    return 0;
                return GetRtwRd(SheetSection.Tw, Plate.Ha, AlphaEc, _designSheetSectionEC35.Fy, GammaFactors.Gamma0);
            }
        }

        public double RVfRd
        {
            get
            {
                if (SheetSection == null || _designSheetSectionEC35 == null)
                    return 0;
                return GetRVfRd(SheetSection.Tf, Plate.Ha, Plate.Ba, AlphaEc, _designSheetSectionEC35.Fy, GammaFactors.Gamma0);
            }
        }

        public double RRdEcAz
        {
            get
            {
                return Math.Min(RlRd, Math.Min(RtwRd, RVfRd));
            }
        }

        public bool ResistanceValid
        {
            get { return Fed <= RRdEcAz; }
        }
        #endregion

        #region 3.1 Transfert de résistance de l'ancrage à l'écran
        /// <summary>
        /// Evaluates the same three resistances at fy = 355 and RRdEcAZTransfert rescales by
        /// Fy/355; each formula is proportional to fy, so this matches evaluating at Fy for
        /// positive Fy.
        /// </summary>
        public double RrdEcAz355
        {
            get
            {
                if (SheetSection == null)
                    return 0;
                return Math.Min(GetRlRd(SheetSection.Kl, Plate.Ha, Plate.Ba, AlphaEc, 355, GammaFactors.Gamma0),
                    Math.Min(
                        GetRtwRd(SheetSection.Tw, Plate.Ha, AlphaEc, 355, GammaFactors.Gamma0),
                        GetRVfRd(SheetSection.Tf, Plate.Ha, Plate.Ba, AlphaEc, 355, GammaFactors.Gamma0)));
            }
        }
        public double RRdEcAZTransfert
        {
            get
            {
                if (_designSheetSectionEC35 == null)
                    return 0;
                return _designSheetSectionEC35.Fy * RrdEcAz355 / 355;
            }
        }

        public bool LoadTransfertValid
        {
            get { return Fed <= RRdEcAZTransfert; }
        }
        #endregion

        #region 2.3.3.2.3 Critère de flexion a l'ELU
        /// <summary>
        /// Class 2 sections use the plastic factor; any other class, or no section, uses the
        /// elastic one.
        /// </summary>
        public EnumRw RwUsed
        {
            get
            {
                return SheetSection != null && SheetSection.Class == 2 ? EnumRw.RwPl : EnumRw.RwEl;
            }
        }

        /// <summary>
        /// Plastic gives 1 − 0.8·D and elastic 1 − 1.3·D with the plate's D, e.g. D = 0.05 gives
        /// 0.96 or 0.935.
        /// </summary>
        public double Rw
        {
            get
            {
                return RwUsed == EnumRw.RwPl ? 1 - 0.8 * Plate.D : 1 - 1.3 * Plate.D;
            }
        }

        public double Wnet
        {
            get
            {
                if (SheetSection == null)
                    return 0;
                return Rw * SheetSection.W;
            }
        }

        /// <summary>
        /// Reduced twice: by BetaEc0AtAnchorPoint and by Rw through Wnet.
        /// </summary>
        public double McRdAtAnchorPoint
        {
            get
            {
                if (_designSheetSectionEC35 == null || GammaFactors.Gamma0 <= 0)
                    return 0;
                return BetaEc0AtAnchorPoint * Wnet * _designSheetSectionEC35.Fy / GammaFactors.Gamma0;
            }
        }

        public double MEdAtAnchorPoint
        {
            get { return LoadsAtAnchorPoint.MEdAbs; }
        }

        public bool BendingValid
        {
            get { return MEdAtAnchorPoint <= McRdAtAnchorPoint; }
        }
        #endregion

        #region 2.4.1.3.1 Cisaillement - Critère VEd <= VpIRd
        /// <summary>
        /// Plastic shear resistance ShearArea·Fy/(√3·γ0), reduced by BetaEc0AtAnchorPoint.
        /// </summary>
        public double VplRd
        {
            get
            {
                if (SheetSection == null || _designSheetSectionEC35 == null || GammaFactors.Gamma0 <= 0)
                    return 0;
                return (BetaEc0AtAnchorPoint *
                    (SheetSection.ShearArea / Math.Sqrt(3)) *
                    (_designSheetSectionEC35.Fy / GammaFactors.Gamma0));
            }
        }

        public double VEdAtanchorPoint
        {
            get { return LoadsAtAnchorPoint.VEdAbs; }
        }

        public bool ShearValid
        {
            get { return VEdAtanchorPoint <= VplRd; }
        }
        #endregion

        #region 2.4.1.3.2 Cisaillement - Critère de résistance combinée flexion - cisaillement
        public double VEdDividedByVplRd
        {
            get
            {
                if (VplRd <= 0)
                    return 0;
                return VEdAtanchorPoint / VplRd;
            }
        }

        /// <summary>
        /// Above half the shear resistance, bending is judged against the reduced MvRd instead of
        /// McRd.
        /// </summary>
        public bool BendingReductionNeeded
        {
            get { return VEdDividedByVplRd > 0.5; }
        }

        public bool ShowBendingReductionNeeded
        {
            get
            {
                return BendingReductionNeeded;
            }
        }

        /// <summary>
        /// (2·VEd/VplRd − 1)², e.g. VEd/VplRd = 0.75 gives 0.25; it is 0 at a ratio of 0.5 and 1 at
        /// full shear.
        /// </summary>
        public double Rho
        {
            get
            {
                if (VplRd <= 0)
                    return 0;
                return Math.Pow(2 * VEdAtanchorPoint / VplRd - 1, 2);
            }
        }

        /// <summary>
        /// ShearArea²·Bd/(4·Tw·sin α), with Alpha converted from degrees to radians.
        /// </summary>
        public double Wweb
        {
            get
            {
                if (SheetSection == null || SheetSection.Tw <= 0 && SheetSection.Alpha <= 0)
                    return 0;
                return
                    (Math.Pow(SheetSection.ShearArea, 2) * SheetSection.Bd)
                    / (4 * SheetSection.Tw * Math.Sin(SheetSection.Alpha * Math.PI / 180));
            }
        }

        /// <summary>
        /// Takes Rho·Wweb off Wnet before applying BetaEc0AtAnchorPoint and Fy/γ0.
        /// </summary>
        public double MvRd
        {
            get
            {
                if (_designSheetSectionEC35 == null || GammaFactors.Gamma0 <= 0)
                    return 0;
                return BetaEc0AtAnchorPoint *
                       (Wnet - (Rho * Wweb)) *
                       _designSheetSectionEC35.Fy / GammaFactors.Gamma0;
            }
        }

        public bool BendingReducedValid
        {
            get { return MEdAtAnchorPoint <= MvRd; }
        }

        /// <summary>
        /// Shear must pass; bending then passes when no reduction is needed or when MEd ≤ MvRd.
        /// </summary>
        public bool BendingShearValid
        {
            get
            {
                return (ShearValid && !BendingReductionNeeded) || (ShearValid && BendingReducedValid);
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// kl·(ha + 2·ba)/(1 − alphaEc)·fy/γ0; returns 0 when alphaEc ≥ 1 or γ0 ≤ 0, so the
        /// division never meets a zero or negative denominator.
        /// </summary>
        private double GetRlRd(double kl, double ha, double ba, double alphaEc, double fy, double gamma0)
        {
            if (1 - alphaEc <= 0 || gamma0 <= 0)
                return 0;
            return (kl * (ha + 2 * ba)
                    / (1 - alphaEc))
                   *
                   (fy / gamma0);
        }

        /// <summary>
        /// Web term tw·ha·(1 + alphaEc)·fy/γ0, growing with fixity.
        /// </summary>
        private double GetRtwRd(double tw, double ha, double alphaEc, double fy, double gamma0)
        {
            if (gamma0 <= 0)
                return 0;
            return tw * ha * (1 + alphaEc) * (fy) / gamma0;
        }

        /// <summary>
        /// Flange shear term tf·(ha + ba)·(1 + alphaEc)/√3·fy/γ0.
        /// </summary>
        private double GetRVfRd(double tf, double ha, double ba, double alphaEc, double fy, double gamma0)
        {
            if (gamma0 <= 0)
                return 0;
            return ((tf * (ha + ba) * (1 + alphaEc)) / (Math.Sqrt(3))) *
                   fy / gamma0;
        }
        #endregion

        #region ICheck Members

        public abstract double Fed { get; }

        public bool Needed { get { return true; } }

        /// <summary>
        /// ShearValid counts only through BendingShearValid, so all four terms here together cover
        /// local resistance, load transfer, bending and shear.
        /// </summary>
        public bool Valid
        {
            get
            {
                return ResistanceValid &&
                    LoadTransfertValid &&
                    BendingValid &&
                    BendingShearValid;
            }
        }
        #endregion

    }
}
