/*
 * Gathers the six sheet-pile checks for one section and load case and combines their Valid, Uf and
 * Sf. The constructor builds one DesignSheetSectionEC35, with any class-4 yield reduction already
 * applied. Each check property creates a new check object on that shared instance every time it is
 * read. Results therefore follow the current load values, at the cost of rebuilding checks on each
 * access.
 */
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class SheetPileEurocode35Check : ISheetPileEurocode35Check
    {
        private IBetaFactors _betaFactors;
        private IGammaFactors _gammaFactors;
        public ILoads _loadCase;
        private ISheetSection _sheetSection;
        private bool _bucklingRequested;
        public DesignSheetSectionEC35 DesignSheetSectionEC35 { get; set; }

        public SheetPileEurocode35Check(ISheetSection sheetSection, IBetaFactors betaFactors, IGammaFactors gammaFactors, ILoads loadCase, bool bucklingRequested)
        {
            _sheetSection = sheetSection;
            DesignSheetSectionEC35 = new DesignSheetSectionEC35(sheetSection, betaFactors, gammaFactors);
            _betaFactors = betaFactors;
            _gammaFactors = gammaFactors;
            _loadCase = loadCase;
            _bucklingRequested = bucklingRequested;
        }

        public bool BucklingRequested { get { return _bucklingRequested; } }

        public bool FyReductionNeeded { get { return DesignSheetSectionEC35.FyReductionNeeded; } }

        public double FyRed { get { return DesignSheetSectionEC35.FyRed; } }

        public IBending Bending
        {
            // A new instance is created on each read; holding on to the returned object avoids
            // rebuilding it.
            get { return new Bending(DesignSheetSectionEC35, _loadCase); }
        }

        public IBendingShear BendingShear
        {
            get { return new BendingShear(DesignSheetSectionEC35, _loadCase); }
        }

        public IWebShearBuckling WebShearBuckling
        {
            get { return new WebShearBuckling(DesignSheetSectionEC35, _loadCase); }
        }

        public IBucklingBendingAxial BucklingBendingAxial
        {
            get { return new BucklingBendingAxial(DesignSheetSectionEC35, _loadCase, _bucklingRequested); }
        }

        public IBendingAxial BendingAxial
        {
            get { return new BendingAxial(DesignSheetSectionEC35, _loadCase); }
        }

        public IBendingShearAxial BendingShearAxial
        {
            // Building this check also builds another DesignSheetSectionEC35 and a nested
            // SheetPileEurocode35Check, so it is the most costly property to read.
            get { return new BendingShearAxial(DesignSheetSectionEC35, _loadCase, _betaFactors, _gammaFactors, _bucklingRequested); }
        }

        public bool Needed
        {
            get
            {
                // Only a load case with zero axial force, zero moment and zero shear skips the
                // checks.
                if (_loadCase.NEd == 0 && _loadCase.MEdAbs == 0 && _loadCase.VEdAbs == 0)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failing check, so the checks after it are not
        /// constructed.
        /// </summary>
        public bool Valid
        {
            get
            {
                // Valid combines all six checks.
                if (Bending.Valid && 
                    BendingShear.Valid && 
                    WebShearBuckling.Valid && 
                    BucklingBendingAxial.Valid && 
                    BendingAxial.Valid &&
                    BendingShearAxial.Valid)
                    return true;

                return false;
            }
        }

        public double Uf
        {
            get
            {
                // Uf is the largest utilisation across the six checks. The checks shown here
                // report 0 when they don't apply, so those checks don't raise the maximum.
                return System.Math.Max(Bending.Uf, System.Math.Max(BendingShear.Uf, System.Math.Max(WebShearBuckling.Uf, System.Math.Max(BucklingBendingAxial.Uf, System.Math.Max(BendingAxial.Uf, BendingShearAxial.Uf)))));
            }
        }

        public double Sf
        {
            get
            {
                // Takes the minimum over Bending, BendingShear, WebShearBuckling,
                // BucklingBendingAxial and BendingAxial. The 999 and 0 values those checks return
                // also enter the minimum.
                return System.Math.Min(Bending.Sf, System.Math.Min(BendingShear.Sf, System.Math.Min(WebShearBuckling.Sf, System.Math.Min(BucklingBendingAxial.Sf, BendingAxial.Sf))));
            }
        }
    }
}
