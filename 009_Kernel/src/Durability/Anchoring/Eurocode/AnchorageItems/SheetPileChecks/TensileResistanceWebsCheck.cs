/*
 * Compares Fed with the resistance RtwRd = 2·Ha·tw·fy/γ0, where fy comes from a
 * DesignSheetSectionEC35 built from the section and the beta and gamma factors. The parameterless
 * constructor fills all inputs with default objects and leaves Fed at 0.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using Kernel.Durability.SheetPileEurocode35Method;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks
{
    public class TensileResistanceWebsCheck : ITensileResistanceWebsCheck
    {
        private readonly DesignSheetSectionEC35 _designSheetSectionEC35;

        public TensileResistanceWebsCheck()
        {
            Plate = new Plate(true);
            SheetSection = new Business.Shared.SheetSection();
            GammaFactors = new Business.Durability.GammaFactors();
            _betaFactors = new Business.Shared.BetaFactors();

            if (SheetSection != null)
                _designSheetSectionEC35 = new DesignSheetSectionEC35(SheetSection, _betaFactors, GammaFactors);

        }
        
        public TensileResistanceWebsCheck(double fed, IPlate plate, ISheetSection sheetsection, IGammaFactors gammaFactors, IBetaFactors betaFactors)
        {
            Fed = fed;
            Plate = plate;
            SheetSection = sheetsection;
            GammaFactors = gammaFactors;
            _betaFactors = betaFactors;
            
            // Without a sheet section there is no design section, and RtwRd returns 0.
            if (SheetSection != null)
                _designSheetSectionEC35 = new DesignSheetSectionEC35(SheetSection, _betaFactors, GammaFactors);

        }

        public double Fed { get; set; }

        public IPlate Plate { get; }

        public ISheetSection SheetSection { get; }

        public IGammaFactors GammaFactors { get; }

        private IBetaFactors _betaFactors { get; }

        public double RtwRd
        {
            get
            {
                if (_designSheetSectionEC35 == null)
                    return 0;

                if (GammaFactors.Gamma0 <= 0)
                    return 0;

                // Example: Ha = 100, tw = 10, fy = 355 and γ0 = 1.0 give 2·100·10·355 = 710,000.
                return 2 * Plate.Ha * SheetSection.Tw * _designSheetSectionEC35.Fy / GammaFactors.Gamma0;
            }
        }

        /// <summary>
        /// When the resistance falls back to 0, only a Fed of 0 or less passes.
        /// </summary>
        public bool Valid => Fed <= RtwRd;
       
    }
}
