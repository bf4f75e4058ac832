/*
 * Wraps an ISheetSection with the design values for the steel checks: yield strength, class,
 * epsilon, beta and gamma factors, and the resistances derived from them. Both constructors load
 * the raw values and then run ReduceFy. For a class-4 section, ReduceFy replaces the yield
 * strength with one computed from the flange geometry and treats the section as class 3. Most
 * geometric properties pass straight through to SheetSection. The resistances (McRd, NplRd, VplRd,
 * VbRd, Ncr, Xi) are recomputed on each read from Fy, the factors and the section.
 */
using System;
using Business.Shared.Interface;
using Business.Durability.Interface;
using Common;
using Common.Enums;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class DesignSheetSectionEC35
    {
        /// <summary>
        /// Backing field for both Fy and FyRed, so the two properties always return the same value.
        /// </summary>
        private double _fy;
        private int _class;

        private double _fyReducedBeforeReductionClass3;
        private double _epsilon;
        private double _rhoP;

        private double _fyReducedClass3;
        private double _epsilonReducedClass3;
        private double _factorClass3;
        private int _classReducedClass3;

        /// <summary>
        /// Holds the supplied beta factors; BetaB and BetaD replace them with 1 for Z-piles.
        /// </summary>
        public double BetaBInternal;
        private double BetaDInternal;

        public ISheetSection SheetSection { get; set; }

        public DesignSheetSectionEC35(ISheetSection sheetSection, IBetaFactors betafactors, IGammaFactors gammaFactors)
        {
            SheetSection = sheetSection;
            _class = sheetSection.Class;
            _fyReducedBeforeReductionClass3 = sheetSection.Grade.Fy;
            _fy = sheetSection.Grade.Fy;
            _epsilon = sheetSection.Epsilon;
            _rhoP = sheetSection.RhoP;
            BetaBInternal = betafactors.BetaB;
            BetaDInternal = betafactors.BetaD;
            Gamma0 = gammaFactors.Gamma0;
            Gamma1 = gammaFactors.Gamma1;
            ReduceFy();
        }

        /// <summary>
        /// Copies the rho-p, beta and gamma values from the source. It re-reads class, Fy and
        /// epsilon from the shared SheetSection and runs ReduceFy again, so the class-4 reduction
        /// is recomputed rather than carried over.
        /// </summary>
        public DesignSheetSectionEC35(DesignSheetSectionEC35 designSheetSectionEC35)
        {
            SheetSection = designSheetSectionEC35.SheetSection;
            _class = designSheetSectionEC35.SheetSection.Class;
            _fyReducedBeforeReductionClass3 = designSheetSectionEC35.SheetSection.Grade.Fy;
            _fy = designSheetSectionEC35.SheetSection.Grade.Fy;
            _epsilon = designSheetSectionEC35.SheetSection.Epsilon;
            _rhoP = designSheetSectionEC35._rhoP;
            BetaBInternal = designSheetSectionEC35.BetaBInternal;
            BetaDInternal = designSheetSectionEC35.BetaDInternal;
            Gamma0 = designSheetSectionEC35.Gamma0;
            Gamma1 = designSheetSectionEC35.Gamma1;
            ReduceFy();
        }

        #region EcBrut

        public string Name { get { return SheetSection.Name; } }

        public SheetPileType Type { get { return SheetSection.Type; } }

        public double E { get { return SheetSection.E; } }

        public double Wel { get { return SheetSection.Wel; } }

        public double Wpl { get { return SheetSection.Wpl; } }

        public double W { get { return SheetSection.W; } }

        public double ShearArea { get { return SheetSection.ShearArea; } }

        public double Tf { get { return SheetSection.Tf; } }

        public double Tw { get { return SheetSection.Tw; } }

        public double H { get { return SheetSection.H; } }

        public double Alpha { get { return SheetSection.Alpha; } }

        public double B { get { return SheetSection.Bf; } }

        public double C { get { return SheetSection.C; } }

        public double BuckL { get { return SheetSection.BuckL; } }

        public double HwDiff { get { return SheetSection.HwDiff; } }

        /// <summary>
        /// Z-piles use the supplied RhoP; other types use 1, which makes FyReductionWater equal to
        /// FyRed.
        /// </summary>
        public double RhoP { get { return (SheetSection.Type == SheetPileType.ZPile) ? _rhoP : 1; } }

        public double BetaB { get { return (SheetSection == null || SheetSection.Type != SheetPileType.ZPile) ? BetaBInternal : 1; } }

        public double BetaD { get { return (SheetSection == null || SheetSection.Type != SheetPileType.ZPile) ? BetaDInternal : 1; } }

        public double Gamma0 { get; set; }

        public double Gamma1 { get; set; }

        /// <summary>
        /// Uses Fy after ReduceFy, so class-4 sections get the reduced value; NplRd and VplRd do
        /// the same.
        /// </summary>
        public double McRd { get { return BetaB * SheetSection.W * Fy / Gamma0; } }

        public double VplRd { get { return SheetSection.ShearArea * Fy / (Math.Sqrt(3) * Gamma0); } }

        /// <summary>
        /// Multiplies the web area (H − Tf)·Tw by the buckling shear strength Fvb, then divides by
        /// Gamma0 and by Bs.
        /// </summary>
        public double VbRd { get { return ((SheetSection.H - SheetSection.Tf) * SheetSection.Tw) * Fvb / Gamma0 / Bs; } }

        public double LambdaBarre { get { return 0.346 * C / Tw * Math.Sqrt(Fy / E); } }

        /// <summary>
        /// Piecewise in LambdaBarre: up to 0.83 gives 0.58·Fy; up to 1.4 gives 0.48·Fy/λ, so λ = 1
        /// gives 0.48·Fy; above that gives 0.67·Fy/λ².
        /// </summary>
        public double Fvb
        {
            get
            {
                if (LambdaBarre <= 0.83)
                    return 0.58 * Fy;

                if (LambdaBarre <= 1.4)
                    return 0.48 * Fy / LambdaBarre;

                return 0.67 * Fy / Math.Pow(LambdaBarre, 2);
            }
        }

        /// <summary>
        /// Zero when Ncr is not positive.
        /// </summary>
        public double Lambda { get { return Ncr > 0 ? Math.Sqrt(SheetSection.Area * Fy / Ncr) : 0; } }

        public double Phi { get { return 0.5 * (1 + AlphaCte * (Lambda - 0.2) + Math.Pow(Lambda, 2)); } }

        /// <summary>
        /// Capped at 1. Example: Lambda 0 gives Phi = 0.5·(1 + 0.76·(−0.2)) = 0.424, and 1/(0.424 +
        /// 0.424) ≈ 1.18, so Xi = 1.
        /// </summary>
        public double Xi { get { return Math.Min(1, 1 / (Phi + Math.Sqrt(Math.Pow(Phi, 2) - Math.Pow(Lambda, 2)))); } }

        /// <summary>
        /// Zero when BuckL is not positive. That makes Lambda 0 and sends the buckling check to its
        /// Ncr ≤ 0 branches.
        /// </summary>
        public double Ncr { get { return SheetSection.BuckL > 0 ? (SheetSection.E * SheetSection.I * BetaD * Math.Pow(Math.PI, 2)) / Math.Pow(SheetSection.BuckL, 2) : 0; } }

        public double NplRd { get { return SheetSection.Area * Fy / Gamma0; } }

        public double Bd { get { return SheetSection.Bd; } }

        public double Bs { get { return SheetSection.Bs; } }

        public const double AlphaCte = 0.76;

        #endregion EcBrut

        #region ReduceFy

        private void ReduceFy()
        {
            // Only class 4 is reduced. Other classes keep the grade Fy and only record their class
            // in ClassReducedClass3.
            if (Class == 4)
            {
                var constant = (Type == SheetPileType.ZPile) ? Constants.ZFactorClass3 : Constants.UFactorClass3;
                // The Ini values repeat the formula with TfIni in place of Tf and are only stored;
                // they don't affect Fy.
                FyIniClass3 = 235 * Math.Pow(constant, 2) * Math.Pow(SheetSection.TfIni, 2) / (Math.Pow(B, 2));
                EpsilonIniClass3 = Math.Sqrt(235.00 / FyIniClass3);
                BTfEpsilonIniClass3 = (SheetSection.Bf / SheetSection.TfIni) / EpsilonIniClass3;
                ClassIniClass3 = 3;

                // Fy and FyRed share _fy, so this assignment already replaces Fy. The later Fy =
                // FyRed and the final FyRed = Fy leave the value unchanged.
                FyRed = 235 * Math.Pow(constant, 2) * Math.Pow(Tf, 2) / (Math.Pow(B, 2));
                _fyReducedClass3 = FyRed;

                _epsilonReducedClass3 = Math.Sqrt(235.00 / _fyReducedClass3);
                _factorClass3 = (B / Tf) / _epsilonReducedClass3;
                _classReducedClass3 = 3;
                Fy = FyRed;
                // From here Class reports 3 and Epsilon reports the reduced value, which changes
                // K1, K2 and the web ratio used in the checks.
                _class = 3;
                _epsilon = _epsilonReducedClass3;
            }
            else
            {
                _classReducedClass3 = Class;
            }
            FyRed = Fy;
        }

        public double Fy { get { return _fy; } set { _fy = value; } }

        public double FyRed { get { return _fy; } set { _fy = value; } }

        public double FyReducedBeforeReductionClass3 { get { return _fyReducedBeforeReductionClass3; } }

        /// <summary>
        /// Computed from the grade Fy, taken before any class-4 reduction.
        /// </summary>
        public double EpsilonRed { get { return Math.Sqrt(235 / FyReducedBeforeReductionClass3); } }

        public double FyIniClass3 { get; internal set; }
        public double EpsilonIniClass3 { get; internal set; }
        public double BTfEpsilonIniClass3 { get; internal set; }
        public int ClassIniClass3 { get; internal set; }

        /// <summary>
        /// Reads the class of SheetSection, not the reduced Class, so it stays true after ReduceFy
        /// sets Class to 3.
        /// </summary>
        public bool FyReductionNeeded { get { return (SheetSection.Class == 4); } }

        public double FyReducedClass3 { get { return _fyReducedClass3; } }

        public double EpsilonReducedClass3 { get { return _epsilonReducedClass3; } }

        public double FactorClass3 { get { return _factorClass3; } }

        public int ClassReducedClass3 { get { return _classReducedClass3; } }

        public double Epsilon { get { return _epsilon; } }

        public int Class { get { return _class; } }

        public double FyReductionWater { get { return RhoP * FyRed; } }

        #endregion ReduceFy
    }
}
