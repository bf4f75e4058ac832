/*
 * Checks a sheet-pile web against a local transverse force at the anchor. The constructor spreads
 * the anchor force over two wall widths and the anchor count to get Fed. Rp0 and Rcr give the
 * slenderness Lambda and the factor Xi, which yield RpRd; the smaller of RpRd and ReRd is RcRd.
 * Valid passes when Fed ≤ RcRd/2, and otherwise requires Fed/RcRd + 0.5·|MEd|/McRd ≤ 1. Every
 * result is a computed property, re-evaluated from the stored inputs on each read.
 */
using System;

using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks
{
    public class ShearResistanceToLocalTransverseForceCheck : IShearResistanceToLocalTransverseForceCheck
    {
        public ShearResistanceToLocalTransverseForceCheck()
        {
            SheetSection = new Business.Shared.SheetSection();
            GammaFactors= new Business.Durability.GammaFactors();
            BetaFactors= new Business.Shared.BetaFactors();
            LoadsAtAnchorPoint= new Business.Shared.Loads();
        }
        public ShearResistanceToLocalTransverseForceCheck(IDurabilityScenario scenario, IAnchorage anchorage, double fed, IPlate plate, ISheetSection sheetsection, IGammaFactors gammaFactors, IBetaFactors betaFactors, ILoads loadsAtAnchorPoint, IWalingContext walingContext, IWallAnchorParameters wallAnchorParameters)
        {
            var fedprime = fed / 2;

            // ba is the Bd of the anchor wall's section and b the Bd of the head wall's section;
            // both are taken from the scenario, not from the sheetsection argument.
            var ba = scenario.AnchorWall.MainPicker.SheetSection.Bd;
            var b = scenario.HeadWall.MainPicker.SheetSection.Bd;


            var n = 0.0;
            // N comes from the Eurocode case when the scenario uses the EC35 method, and from the
            // eccentric case for any other method.
            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                n = anchorage.HeadWallParameters.EurocodeCase.N;
            else
                n = anchorage.HeadWallParameters.EccentricCase.N;
            // Example: fed = 600, ba = 0.5, b = 0.6 and n = 1 give 600/(0.5·2·1·0.6) = 1000. Under
            // double arithmetic, a zero Bd or N gives an infinite or NaN Fed.
            fedprime = fed / (ba * 2 * n * (b));

            Fed = fedprime;
            Plate = plate;
            SheetSection = sheetsection;
            GammaFactors = gammaFactors;
            BetaFactors = betaFactors;
            LoadsAtAnchorPoint = loadsAtAnchorPoint;
            WalingContext = walingContext;
            WallAnchorParameters = wallAnchorParameters;


        }

        public double Fed { get; set; }
        public IPlate Plate { get; set; }
        public ISheetSection SheetSection { get; }
        public IGammaFactors GammaFactors { get; }

        public IBetaFactors BetaFactors { get; }
        public ILoads LoadsAtAnchorPoint { get; }
        public IWalingContext WalingContext { get; }
        public IWallAnchorParameters WallAnchorParameters { get; }

        /// <summary>
        /// Returns 0 without a grade or without a positive web thickness; otherwise Rp0 =
        /// √2·ε·fy·tw·sinα·(Ss + tf·√(2·bf·sinα/tw)), with α converted from degrees to radians.
        /// </summary>
        public double Rp0
        {
            get
            { 
                var tw = SheetSection?.Tw ?? 0;

                if (SheetSection?.Grade != null && tw > 0)
                {
                    var eps = SheetSection.Epsilon;
                    var alpha = SheetSection.Alpha;
                    var fy = SheetSection.Grade.Fy;
                    var tf = SheetSection.Tf;
                    var bf = SheetSection.Bf;
                    var ss = Ss;

                    var s2 = Math.Sqrt(2);
                    var singa = Math.Sin(alpha.ToRadians());

                   

                    var smoment = ss + tf * Math.Sqrt(2 * bf * singa / tw);


                    return s2 * eps * fy * tw * singa * smoment;
                }

                return 0;
            }
        }

        /// <summary>
        /// h' depends on the pile type: (H − Tf)/sinα for Z piles, half of that for U piles, and
        /// C_Plate for any other type. Example: a Z pile with H = 400, Tf = 10 and α = 90° gives h'
        /// = 390, so Rcr = 5.42·E·tw³/390.
        /// </summary>
        public double Rcr
        {
            get
            {
                if (SheetSection == null)
                    return 0;

                var singa = Math.Sin(SheetSection.Alpha.ToRadians());
                var hmiddle = SheetSection.Tf;
                var hprime = 0.0;


                if (SheetSection.Type == SheetPileType.ZPile)
                    hprime = (SheetSection.H - hmiddle) / singa;
                else if (SheetSection.Type == SheetPileType.UPile)
                    hprime = (SheetSection.H - hmiddle) / (2 * singa);
                else
                    hprime = SheetSection.C_Plate;
                                

                if (hprime > 0)
                {
                    var tw = SheetSection.Tw;
                    var e = SheetSection.E;
                    var wfactor = Math.Pow(tw, 3) / hprime;
                  

                    return 5.42 * e * wfactor * singa;
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns 0 when Rcr is not positive, which in turn makes Xi, RpRd and RcRd zero.
        /// </summary>
        public double Lambda
        {
            get
            {
                if (Rcr <= 0)
                    return 0;
                return Math.Sqrt(Rp0 / Rcr);
            }
        }

        public double Xi
        {
            get
            {
                if (Lambda <= 0)
                    return 0;

                // Capped at 1: λ = 0.5 gives 0.06 + 0.94 = 1.0, and λ = 1 gives 0.53.
                return Math.Min(1, 0.06 + 0.47 / Lambda);
            }
        }

        public double RpRd
        {
            get
            {
                if (GammaFactors.Gamma0 <= 0)
                    return 0;

                return Xi * Rp0 / GammaFactors.Gamma0;

            }
        }

        /// <summary>
        /// Returns 0 unless there is a grade, a positive eccentricity and a positive γ0; otherwise
        /// ReRd = ε/(4e)·(Ss + 4·Sec)·sinα·(tw² + tf²)·fy/γ0.
        /// </summary>
        public double ReRd
        {
            get
            {
                var e = SheetSection?.Eccentricity ?? 0;
                var gamma = GammaFactors?.Gamma0 ?? 0;

                if (SheetSection?.Grade != null && e > 0 && gamma > 0)
                {
                    var eps = SheetSection.Epsilon;
                    var fy = SheetSection.Grade.Fy;
                    var alpha = SheetSection.Alpha;
                    var sec = SheetSection.Sec;
                    var tw = SheetSection.Tw;
                    var tf = SheetSection.Tf;
                    var ss = Ss;

                    var singa = Math.Sin(alpha.ToRadians());


                    var p0 = eps / (4 * e);
                    var p1 = ss + 4 * sec;

                    var p2 = Math.Pow(tw, 2) + Math.Pow(tf, 2);
                    var p3 = fy / gamma;

                    return p0 * p1*singa*p2*p3;



                }

                return 0;
            }
        }

        /// <summary>
        /// The lower of the eccentric resistance and the Xi-reduced RpRd governs.
        /// </summary>
        public double RcRd
        {
            get 
            {
                return Math.Min(ReRd, RpRd);
            }
        }

        public double RcRdDiv2
        {
            get
            {
                return 0.5 * RcRd; 
            }
        }

        public bool FedLesserThanHalfRcRd
        {
            get
            {
                return Fed <= RcRdDiv2;
            }
        }

        public bool FedGreaterThanHalfRcRd
        {
            get
            {
                return FedLesserThanHalfRcRd == false;
            }
        }

        /// <summary>
        /// Holds exactly when the half-resistance shortcut in Valid does not apply.
        /// </summary>
        public bool FinalAditionNeeded
        {
            get
            {
                return FedGreaterThanHalfRcRd;
            }
        }

        /// <summary>
        /// McRd = βB·W·fy/γ0; it is 0 without a grade or when γ0 ≤ 0.
        /// </summary>
        public double McRd
        {
            get
            {
                if (SheetSection?.Grade == null
                    || GammaFactors.Gamma0 <= 0)
                {
                    return 0;
                }

                return BetaFactors.BetaB * SheetSection.W * SheetSection.Grade.Fy / GammaFactors.Gamma0;
            }
        }

        public double FinalAdditionValue
        {
            get
            {
                if (GammaFactors.Gamma0 <= 0)
                {
                    return 0;
                }

                // Example: Fed = 60, RcRd = 100, |MEd| = 200 and McRd = 500 give 0.6 + 0.2 = 0.8,
                // within the limit of 1.
                return Fed / RcRd + 0.5 * LoadsAtAnchorPoint.MEdAbs / McRd;
            }
        }

        public bool FinalAditionValid
        {
            get
            {

                return FinalAdditionValue <= 1;
            }
        }
        public bool Valid
        {
            get 
            {
                // A Fed at or below half of RcRd passes without the interaction check.
                if (FedLesserThanHalfRcRd)
                    return true;
                else if (FinalAditionValid == false)
                    return false;

                return true;
            }
        }
        /// <summary>
        /// The width Ss depends on the case in WallAnchorParameters. For 75b it is twice the
        /// plate's Ta plus the nut's Dsg. For 76 it is twice the waling's S' plus the smaller of
        /// Sec and the waling context's S. For every other case it is twice the waling flange width
        /// plus SMin.
        /// </summary>
        public double Ss
        {
            get
            {
                var covering = 0.0;

                if (WallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75b  || 
                    WallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case75b_Swivel)
                {
                    covering = Plate?.Nut?.Dsg ?? 0;
                    var ta = Plate?.Ta ?? 0;

                    return 2 * ta + covering;
                }
                else if (WallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case76 ||
                   WallAnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case76_Swivel)
                {
                    var s = WalingContext?.Waling?.SPrime?? 0;
                    var sect = SheetSection?.Sec ?? 0;
                    var s1 = WalingContext?.S ?? 0;

                    // Example: S' = 20, Sec = 50 and S = 40; Sec exceeds S, so Ss = 2·20 + 40 =
                    // 80.
                    if (sect <= s1)
                        return 2 * s + sect;
                    else
                        return 2 * s + s1;
                } 
                else
                {
                    var widthFlange = WalingContext?.Waling?.WidthFlange ?? 0;
                    var smin = Smin;

                    return 2 * widthFlange + smin;
                }
            }
        }

        public double Smin
        {
            get
            {
                return WalingContext.SMin;
            }
        }
    }
}
