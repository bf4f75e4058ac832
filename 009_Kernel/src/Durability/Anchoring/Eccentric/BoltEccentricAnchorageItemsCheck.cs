/*
 * Builds the bolt variant of the eccentric anchorage items check. After the base constructor
 * stores the shared inputs, it creates two plate checks, one for the front plate and one for the
 * back plate, and a sheet pile check at the anchor point. Because BackPlateCheck is set here, the
 * base Valid also requires the back plate and its swivel check to pass whenever each is needed.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eccentric
{
    public class BoltEccentricAnchorageItemsCheck : AbstractEccentricAnchorageItemsCheck, IBoltEccentricAnchorageItemsCheck
    {
        public BoltEccentricAnchorageItemsCheck(IDurabilityScenario scenario, 
                                                ISheetSection sheetSection, 
                                                IAnchorage anchorage, 
                                                IWallAnchorParameters wallAnchorParameters, 
                                                IAnchorFixationContext anchorFixationContext, 
                                                IGammaFactors gammaFactors, 
                                                double zTop,
                                                IWalingSfFactor walingSfFactor) 
            : base(scenario, 
                   sheetSection, 
                   anchorage, 
                   wallAnchorParameters, 
                   anchorFixationContext, 
                   gammaFactors, 
                   zTop,
                   walingSfFactor)
        {
            // The front plate is paired with case A and the back plate below with case B; swapping
            // the two case values would check each plate under the other plate's case.
            FrontPlateCheck = new EccentricPlateBoltCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, AnchorFixationContext.FrontPlate, EnumCasePlate.A, GammaFactors);
            BackPlateCheck = new EccentricPlateBoltCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, AnchorFixationContext.BackPlate, EnumCasePlate.B, GammaFactors);
            SheetPileCheck = new EccentricSheetPileBoltAtAnchorPointCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, zTop, GammaFactors);
        }
    }
}
