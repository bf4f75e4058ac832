/*
 * Compares the design force Fed with the flange shear resistance RVfRd = 2·(Ba + Ha)·Tf·fy/√3/γ0.
 * Here fy comes from a DesignSheetSectionEC35 built from the section and the beta and gamma
 * factors.
 */
using System;

using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using Kernel.Durability.SheetPileEurocode35Method;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks
{
    public class ShearResistanceFlangeCheck : IShearResistanceFlangeCheck
    {
        private readonly IBetaFactors _betaFactors;
        private readonly DesignSheetSectionEC35 _designSheetSectionEC35;

        /// <summary>
        /// The parameterless form fills every dependency with fresh default objects and leaves Fed
        /// at 0.
        /// </summary>
        public ShearResistanceFlangeCheck()
        {
            Plate = new Plate(true);
            SheetSection = new Business.Shared.SheetSection();

            GammaFactors = new Business.Durability.GammaFactors();
            _betaFactors = new Business.Shared.BetaFactors();
            _designSheetSectionEC35 = new DesignSheetSectionEC35(SheetSection, _betaFactors, GammaFactors);

        }
        
        public ShearResistanceFlangeCheck(double fed, IPlate plate, ISheetSection sheetsection, IGammaFactors gammaFactors, IBetaFactors betaFactors)
        {
            Fed = fed;
            Plate = plate;
            SheetSection = sheetsection;
            GammaFactors = gammaFactors;
            _betaFactors = betaFactors;

            // Without a sheet section no design section is built, and RVfRd then returns 0.
            if (SheetSection != null)
                _designSheetSectionEC35 = new DesignSheetSectionEC35(SheetSection, _betaFactors, GammaFactors);
        }

        public double Fed { get; set; }

        public IPlate Plate { get; set; }

        public ISheetSection SheetSection { get; }
        
        public IGammaFactors GammaFactors { get; }

        public double RVfRd()
        {
            if (_designSheetSectionEC35 == null)
                return 0;

            if (GammaFactors.Gamma0 <= 0)
                return 0;

            // Example: Ba = 100, Ha = 100, Tf = 10, fy = 355 and γ0 = 1.0 give 2·200·10·355/1.732
            // ≈ 819,860.
            return 2 * (Plate.Ba + Plate.Ha) * SheetSection.Tf * _designSheetSectionEC35.Fy / Math.Sqrt(3) / GammaFactors.Gamma0;
        }

        /// <summary>
        /// When the resistance falls back to 0, any positive Fed fails.
        /// </summary>
        public bool Valid => Fed <= RVfRd();
    }
}
