/*
 * Checks an eccentric anchorage plate against a sheet-pile section. It checks the limits on width
 * Ba, height Ha and thickness Ta, the bending resistance FMVRd and the punching resistance, each
 * against the design force Fed that a derived class supplies. Every value is a get-only property
 * computed live from the injected plate, section, anchorage and gamma factors, so nothing is
 * cached and a changed input shows up in every later read. The plate case (A to E) picks the lever
 * arm X, which FMVRd then uses. Valid combines the dimension, bending and first punching results,
 * and adds the swivel check only when the eccentric case has a swivel.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.SwivelPlateChecks;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks
{
    public abstract class AbstractEccentricPlateCheck : IAbstractEccentricPlateCheck
    {
        #region Fields
        /// <summary>
        /// Protected so derived classes can read the scenario when computing Fed; it is also passed
        /// to each swivel check that EccentricSwivelCheck builds.
        /// </summary>
        protected IDurabilityScenario _durabilityScenario;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores references and does no validation; Case has a private setter, so the X and
        /// FMVRd formula chosen here holds for the life of the object.
        /// </summary>
        public AbstractEccentricPlateCheck(IDurabilityScenario durabilityScenario,
                                           ISheetSection sheetSection,
                                           IAnchorage anchorage,
                                           IWallAnchorParameters wallAnchorParameters,
                                           IAnchorFixationContext anchorFixationContext,
                                           IPlate plate,
                                           EnumCasePlate casePlate,
                                           IGammaFactors gammaFactors)
        {
            Plate = plate;
            Case = casePlate;
            SheetSection = sheetSection;
            _durabilityScenario = durabilityScenario;
            GammaFactors = gammaFactors;
            AnchorFixationContext = anchorFixationContext;
            Anchorage = anchorage;
            WallAnchorParameters = wallAnchorParameters;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Design force on the plate, supplied by derived classes and compared with FMVRd and FRdl.
        /// </summary>
        public abstract double Fed { get; }

        #region Inputs
        public ISheetSection SheetSection { get; set; }
        public IWallAnchorParameters WallAnchorParameters { get; private set; }
        public IAnchorage Anchorage { get; set; }
        public IGammaFactors GammaFactors { get; private set; }
        public IAnchorFixationContext AnchorFixationContext { get; set; }
        public virtual EnumCasePlate Case { get; private set; }
        public IPlate Plate { get; private set; }
        public virtual double DPrime
        {
            get { return Plate.DPrime; }
        }

        public double D
        {
            get { return Plate.D; }
        }

        /// <summary>
        /// Builds a new swivel check on every read from the plate's swivel and the current inputs;
        /// Valid reads it only after confirming a swivel is present and Plate.Swivel is non-null.
        /// </summary>
        public IEccentricSwivelCheck EccentricSwivelCheck
        {
            get
            {
                return new EccentricSwivelCheck(_durabilityScenario,
                                                Plate.Swivel, 
                                                Plate, 
                                                Anchorage, 
                                                WallAnchorParameters,
                                                GammaFactors,
                                                SheetSection,
                                                WallAnchorParameters.EccentricCase.IsWalingPresent);
            }
        }
        #endregion

        #region 3.2.2 Dimensionnement de la plaque EC1993-5 clause 6.2
        #region Ba Domaine de validité
        /// <summary>
        /// Ba must lie between 0.9·Bc and Bc of the section, e.g. Bc = 0.60 allows 0.54 ≤ Ba ≤
        /// 0.60; with no section both bounds are 0, so only Ba = 0 passes.
        /// </summary>
        public double BaMaxValue
        {
            get
            {
                if (SheetSection == null)
                    return 0;
                return SheetSection.Bc;
            }
        }

        public double BaMin
        {
            get
            {
                if (SheetSection == null)
                    return 0;
                return 0.9 * SheetSection.Bc;
            }
        }

        public bool BaMoreThanMinValue
        {
            get { return Plate.Ba >= BaMin; }
        }

        public bool BaLessThanMaxValue
        {
            get { return Plate.Ba <= BaMaxValue; }
        }

        public bool BaValid
        {
            get { return BaMoreThanMinValue && BaLessThanMaxValue; }
        }
        #endregion

        #region Ha Domaine de validité
        /// <summary>
        /// Ha may be at most 2.5 times Ba, e.g. Ba = 0.5 allows Ha up to 1.25.
        /// </summary>
        public double HaMax
        {
            get { return 2.5 * Plate.Ba; }
        }

        public bool HaValid
        {
            get { return Plate.Ha <= HaMax; }
        }
        #endregion

        #region Ta epaisseur minimale de la platine
        /// <summary>
        /// Fixed floor on plate thickness, used in TaMin's default branch and in
        /// TaMoreThanMinValue1.
        /// </summary>
        public double TaMinValue1
        {
            get { return 0.04; }
        }

        public double TaMinValue2
        {
            get
            {
                if (SheetSection == null)
                    return 0;
                return 2 * SheetSection.Tf;
            }
        }

        /// <summary>
        /// For a Z pile in double case C/A/E fixed by an anchor with a front or a back plate, the
        /// minimum is max(Da/3, 2·Tf); otherwise it is the largest of 0.04, 2·Tf and Da/3. Example:
        /// Tf = 0.012 and Da = 0.06 give max(0.04, 0.024, 0.02) = 0.04 by default, but 0.024 in the
        /// Z-pile case. With no section, the default branch runs with TaMinValue2 = 0.
        /// </summary>
        public double TaMin
        {
            get
            {
                if (SheetSection?.Type == Common.Enums.SheetPileType.ZPile && 
                    WallAnchorParameters?.EurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E &&
                    Anchorage?.AnchorFixationType == Common.Enums.EccentricDetailsDisplayType.Anchor && 
                    Anchorage.AnchorContext.FrontPlate != null)
                {
                    var result = Plate.Da / 3;
                    var resultTwo = SheetSection.Tf * 2;
                    return System.Math.Max(result, resultTwo);
                }
                if (SheetSection?.Type == Common.Enums.SheetPileType.ZPile &&
                    WallAnchorParameters?.EurocodeCase.Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E &&
                    Anchorage?.AnchorFixationType == Common.Enums.EccentricDetailsDisplayType.Anchor && 
                    Anchorage.AnchorContext.BackPlate != null)
                {
                    var result = Plate.Da / 3;
                    var resultTwo = SheetSection.Tf * 2;
                    return System.Math.Max(result, resultTwo);
                }
                return System.Math.Max(TaMinValue1, System.Math.Max(TaMinValue2, TaMinValue3));
            }
        }

        public double TaMinValue3
        {
            get { return Plate.Da / 3; }
        }

        public bool TaMoreThanMinValue1
        {
            get { return Plate.Ta >= TaMinValue1; }
        }

        public bool TaMoreThanMinValue2
        {
            get { return Plate.Ta >= TaMinValue2; }
        }

        public bool TaMoreThanMinValue3
        {
            get { return Plate.Ta >= TaMinValue3; }
        }

        public bool TaValid
        {
            // TaValid tests against TaMin, so it follows TaMin in the sandwich case where the 0.04
            // floor is dropped.
            get { return Plate.Ta >= TaMin; }
        }

        public bool DimensionsValid
        {
            get { return BaValid && HaValid && TaValid; }
        }
        #endregion
        #endregion

        #region 3.2.3 Resistance vis-a-vis du moment de flexion
        /// <summary>
        /// Lever arm for FMVRd, chosen by Case and clamped at 0: A uses Ha − D', B uses Ha, C and D
        /// spread Ha over N through (2N − 1), E uses S − (Dsg + D)/2, and any other case uses S.
        /// With N = 1, case C reduces to Ha − D' and D to Ha, matching A and B.
        /// </summary>
        public double X
        {
            get
            {
                if (Case == EnumCasePlate.A)
                    return System.Math.Max(0, Plate.Ha - Plate.DPrime);
                if (Case == EnumCasePlate.B)
                    return System.Math.Max(0, Plate.Ha);
                // Example: Ha = 0.4, D' = 0.1, S = 0.5 and N = 2 give (0.3 + 2·1·0.4)/3 = 1.1/3 ≈
                // 0.367.
                if (Case == EnumCasePlate.C)
                    return System.Math.Max(0, (Plate.Ha - Plate.DPrime + 2 * (Anchorage.HeadWallParameters.EccentricCase.N - 1) * (WallAnchorParameters.WalingContext.S - Plate.DPrime)) / (2 * Anchorage.HeadWallParameters.EccentricCase.N - 1));
                if (Case == EnumCasePlate.D)
                    return System.Math.Max(0, (Plate.Ha + 2 * (Anchorage.HeadWallParameters.EccentricCase.N - 1) * 
                        WallAnchorParameters.WalingContext.S) / (2 * Anchorage.HeadWallParameters.EccentricCase.N - 1));
                if (Case == EnumCasePlate.E)
                {
                    var s = WallAnchorParameters.WalingContext.S;
                    // Half the sum of Plate.Nut.Dsg and Plate.D, e.g. S = 0.3, Dsg = 0.1 and D =
                    // 0.05 give X = 0.3 − 0.075 = 0.225.
                    var dsgOrD = 0.5 * (Plate.Nut.Dsg + Plate.D);
                    
                    var result = s - dsgOrD;
                    return System.Math.Max(0, result);
                }
               return System.Math.Max(0, WallAnchorParameters.WalingContext.S);
            }
        }

        /// <summary>
        /// Resistance is (Ba − D)·X·(√(1 + 3(Ta/X)²) − 1)·Fy/γ0 times a case factor: 4/3 for A and
        /// B, 4/3·N/(2N − 1) for C and D (8/9 when N = 2), and 2/3 otherwise. When X ≤ 0 or γ0 ≤ 0
        /// it returns 0, so PlateResistanceValid fails for any positive Fed.
        /// </summary>
        public double FMVRd
        {
            get
            {
                if (Case == EnumCasePlate.A || Case == EnumCasePlate.B)
                {
                    if (X <= 0 || GammaFactors.Gamma0 <= 0)
                        return 0;
                    return ((4 / 3.0) * (Plate.Ba - Plate.D) * X * (System.Math.Sqrt(1 + 3 * System.Math.Pow(Plate.Ta / X, 2)) - 1) * Plate.Fy) / GammaFactors.Gamma0;
                }
                if (Case == EnumCasePlate.C || Case == EnumCasePlate.D)
                {
                    if (X <= 0 || GammaFactors.Gamma0 <= 0)
                        return 0;
                    return (4 / 3.0) * (Plate.Ba - Plate.D) *
                           ((Anchorage.HeadWallParameters.EccentricCase.N / (2 * Anchorage.HeadWallParameters.EccentricCase.N - 1.0))) * X *
                           (System.Math.Sqrt(1 + 3 * System.Math.Pow(Plate.Ta / X, 2)) - 1) * Plate.Fy / GammaFactors.Gamma0;
                }
                if (X <= 0 || GammaFactors.Gamma0 <= 0)
                    return 0;
                return (2 / 3.0) * (Plate.Ba - Plate.D) * X * (System.Math.Sqrt(1 + 3 * System.Math.Pow(Plate.Ta / X, 2)) - 1) * Plate.Fy / GammaFactors.Gamma0;
            }
        }

        public bool PlateResistanceValid
        {
            get { return Fed <= FMVRd; }
        }
        #endregion

        #region 3.2.4 Résistance de la platine en poinçonnement a l'ELU
        /// <summary>
        /// Punching limit π/(2√2)·(Dsg² − D²)·Fy/γ0, clamped at 0; it is also 0 when γ0 ≤ 0.
        /// </summary>
        public double FRdL1
        {
            get
            {
                return System.Math.Max(0, GammaFactors.Gamma0 > 0 ? System.Math.Max(0, System.Math.PI / (2 * System.Math.Sqrt(2)) * (System.Math.Pow(Plate.Nut.Dsg, 2) - System.Math.Pow(Plate.D, 2)) * Plate.Fy / GammaFactors.Gamma0) : 0);
            }
        }

        /// <summary>
        /// Shear over perimeter π·D and thickness Ta at Fy/(√3·γ0); 0 when γ0 ≤ 0.
        /// </summary>
        public double FRdL2
        {
            get
            {
                if (GammaFactors.Gamma0 <= 0)
                    return 0;
                return System.Math.Max(0, (System.Math.PI * Plate.D * Plate.Ta * Plate.Fy) / (System.Math.Sqrt(3) * GammaFactors.Gamma0));
            }
        }

        public double FRdl
        {
            get { return System.Math.Min(FRdL1, FRdL2); }
        }

        public bool PlatePunchingValidCondition1
        {
            get { return (Fed <= FRdl); }
        }

        /// <summary>
        /// Holds when FRdL1 does not exceed FRdL2; it feeds PlatePunchingValid but not Valid.
        /// </summary>
        public bool PlatePunchingValidCondition2
        {
            get { return (FRdL1 <= FRdL2); }
        }

        public bool PlatePunchingValid
        {
            get { return PlatePunchingValidCondition1 && PlatePunchingValidCondition2; }
        }
        #endregion



        #endregion

        #region ICheck Members
        public bool Needed
        {
            get { return true; }
        }
        
        /// <summary>
        /// Requires the dimension limits, bending resistance and Fed ≤ FRdl. With a swivel,
        /// Plate.Swivel must also be non-null and the swivel check must pass; the null test
        /// short-circuits first, so no swivel check is built without a swivel.
        /// </summary>
        public bool Valid
        {
            get
            {
                var result = DimensionsValid && PlateResistanceValid && PlatePunchingValidCondition1;                
                if (!WallAnchorParameters.EccentricCase.IsSwivelPresent)
                    return result;
                return Plate.Swivel != null && result && EccentricSwivelCheck.Valid;
            }
        }
        #endregion
    }
}
