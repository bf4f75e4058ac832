/*
 * Runs the combined bending, shear and axial check for a section whose axial ratio exceeds K1. It
 * works on its own DesignSheetSectionEC35 built from the supplied one. From that it builds a
 * BendingShear and a BendingAxial, whose criteria decide whether the check is needed and whether
 * the yield strength is reduced for shear. At construction it derives the shear factor Rho and the
 * reduced yield strength FyRed once, then computes reduced axial and moment resistances from FyRed
 * on each read. A separate SheetPileEurocode35Check on the section supplies only the K2 factor.
 */
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class BendingShearAxial : IBendingShearAxial
    {
        private BendingShear _bendingShear;
        private BendingAxial _bendingAxial;
        private ISheetSection _sheetSection;
        private DesignSheetSectionEC35 _designSheetSectionEC35;
        private ILoads _loadCase;
        private IGammaFactors _gammaFactors;
        private SheetPileEurocode35Check _reducedSheetSectionEC35RedMethod;

        private double _rho;
        private double _fyRed;

        public bool Needed
        {
            // All three loads must be non-zero and the axial ratio must be above K1 (Criterion2
            // false); otherwise Valid is true and Uf is 0.
            get { return _bendingAxial.Needed && !_bendingAxial.Criterion2 && _loadCase.NEd != 0 && _loadCase.MEdAbs != 0 && _loadCase.VEdAbs != 0; }
        }

        public bool ShowThisCheck
        {
            get { return Needed; }
        }

        public bool ShowLine1
        {
            get { return Needed; }
        }

        public bool ShowLine2
        {
            get { return !_bendingAxial.Criterion2; }
        }

        public bool ShowLine3
        {
            get { return FyReductionNeeded; }
        }

        public bool ShowLine4
        {
            get { return FyReductionNeeded; }
        }

        public BendingShearAxial(DesignSheetSectionEC35 designSheetSectionEC35, ILoads loadCase, IBetaFactors betaFactors, IGammaFactors gammaFactors, bool bucklingRequested)
        {
            _loadCase = loadCase;
            _gammaFactors = gammaFactors;
            _designSheetSectionEC35 = new DesignSheetSectionEC35(designSheetSectionEC35);
            _sheetSection = _designSheetSectionEC35.SheetSection.CopyFrom();
            _bendingShear = new BendingShear(_designSheetSectionEC35, _loadCase);
            _bendingAxial = new BendingAxial(_designSheetSectionEC35, _loadCase);
            _reducedSheetSectionEC35RedMethod = new SheetPileEurocode35Check(_sheetSection, betaFactors, _gammaFactors, _loadCase, bucklingRequested);
            // Rho and FyRed are stored once here, so they don't follow later changes to the load
            // values. NplRdRed and McRdRed read the stored FyRed on each call.
            _rho = CalculateRho();
            _fyRed = CalculateFyRed(Rho, _designSheetSectionEC35.Fy);
        }

        public bool FyReductionNeeded
        {
            // Yield reduction applies only when the axial ratio exceeds K1 and the BendingShear
            // check reports its moment reduction as needed.
            get { return (!_bendingAxial.Criterion2 && _bendingShear.MReductionNeeded); }
        }

        public double Rho
        {
            get { return _rho; }
        }

        private double CalculateRho()
        {
            var rho1 = _designSheetSectionEC35.ShearArea * _designSheetSectionEC35.FyRed / (System.Math.Sqrt(3) * _designSheetSectionEC35.Gamma0);
            // This is a squared term. With VEdAbs at 0.75 of rho1 it gives (1.5 − 1)² = 0.25, so
            // FyRed is 0.75·Fy. Because it is squared, VEdAbs at 0.25 of rho1 also gives 0.25.
            // Values above 1 are capped at 1, which keeps FyRed from going negative.
            var rho = (2 * _loadCase.VEdAbs / rho1 - 1) * (2 * _loadCase.VEdAbs / rho1 - 1);
            return (rho > 1) ? 1 : rho;
        }

        private double CalculateFyRed(double rho, double fy)
        {
            return (1 - rho) * fy;
        }

        public double FyRed
        {
            get { return _fyRed; }
        }

        public double NplRdRed
        {
            get { return System.Math.Max(0, _sheetSection.Area * FyRed / _gammaFactors.Gamma0); }
        }

        public double McRdRed
        {
            get { return System.Math.Max(0, _designSheetSectionEC35.BetaB * _sheetSection.W * FyRed / _gammaFactors.Gamma0); }
        }

        public double MNRdRed
        {
            // This has the same interaction form as BendingAxial.MNRd, but uses the reduced
            // resistances. A zero NplRdRed returns 0 instead of dividing by zero.
            get { return (NplRdRed == 0) ? 0 : System.Math.Max(0, System.Math.Min(McRdRed, (_reducedSheetSectionEC35RedMethod.BendingAxial.K2 * McRdRed * (1 - (_loadCase.NEd / NplRdRed))))); }
        }

        public bool Valid
        {
            get
            {
                if (!Needed)
                    return true;

                if (!FyReductionNeeded)
                    return true;

                // The reduced moment resistance is compared only once both Needed and
                // FyReductionNeeded hold.
                if (_loadCase.MEdAbs <= MNRdRed)
                    return true;

                return false;
            }
        }

        public double Sf
        {
            get { return MNRdRed / _loadCase.MEdAbs; }
        }

        public double Uf
        {
            get
            {
                if (!Needed)
                    return 0;

                if (!FyReductionNeeded || _bendingAxial.Criterion2)
                    return 0;

                // A zero reduced moment resistance is reported as 999.
                return MNRdRed == 0 ? 999 : _loadCase.MEdAbs / MNRdRed;
            }
        }
    }
}
