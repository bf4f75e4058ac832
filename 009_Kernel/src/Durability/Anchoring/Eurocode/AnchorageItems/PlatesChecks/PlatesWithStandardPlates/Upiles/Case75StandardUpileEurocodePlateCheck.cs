/*
 * Checks a standard U-pile plate for case 75. It chooses the width factor kBaMin by sub-case,
 * requires Fed to stay within all three resistances, and suggests sizes with the shared U-pile
 * routine.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles;
using Kernel.Durability.Anchoring.Shared;
using Common;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Upiles
{
    public class Case75StandardUpileEurocodePlateCheck : AbstractUpileStandardEurocodePlateCheck, ICase75StandardUpileEurocodePlateCheck
    {
        public Case75StandardUpileEurocodePlateCheck(IDurabilityScenario scenario, 
                                                     ISheetSection sheetSection, 
                                                     IAnchorage anchorage, 
                                                     IWallAnchorParameters wallAnchorParameters, 
                                                     IAnchorFixationContext anchorFixationContext, 
                                                     IPlate plate, IGammaFactors gammaFactors) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        public override double kBaMin
        {                            
            // Cases 75b and 76 take the constant kBaMinValue1; any other case takes kBaMinValue08.
            get { return EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case75b || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Case76 ? Constants.kBaMinValue1 : Constants.kBaMinValue08; }
        }       

        public override double FlexuralWidth
        {
            get { return Plate.Ba; }
        }

        public override double FlexuralHeight
        {
            get { return Plate.Ha; }
        }

        public override bool LoadsCheck
        {
            // Fed must not exceed FMVRd, FRdL1 or FRdL2; failing any one of them fails the loads
            // check.
            get { return Fed <= FMVRd && Fed <= FRdL1 && Fed <= FRdL2; }
        }

        public override bool IsBolt
        {
            get { return false; }
        }

        /// <summary>
        /// The shared routine also raises the width to the threshold of Bf plus 2·R0 for cases 75b
        /// and 76.
        /// </summary>
        public override void CalculateSuggestedValues()
        {
            CalculateSuggestedValues_Upiles_Method01();
        }
    }
}
