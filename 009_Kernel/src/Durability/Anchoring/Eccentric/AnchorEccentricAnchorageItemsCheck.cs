/*
 * Builds the anchor variant of the eccentric anchorage items check. The base constructor stores
 * the shared inputs and ZTop, then this constructor creates a front plate check and a sheet pile
 * check at the anchor point. No back plate check is created, so BackPlateCheck stays null and the
 * base Valid skips every back plate term.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.PlatesChecks;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks;

namespace Kernel.Durability.Anchoring.Eccentric
{
    public class AnchorEccentricAnchorageItemsCheck : AbstractEccentricAnchorageItemsCheck, IAnchorEccentricAnchorageItemsCheck
    {
        public AnchorEccentricAnchorageItemsCheck(IDurabilityScenario scenario, 
                                                  ISheetSection sheetSection, 
                                                  IAnchorage anchorage, 
                                                  IWallAnchorParameters wallAnchorParameters, 
                                                  IAnchorFixationContext anchorFixationContext, 
                                                  IGammaFactors gammaFactors, 
                                                  double zTop, 
                                                  IWalingSfFactor walingSfFactor) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, gammaFactors, zTop, walingSfFactor)
        {
            // The plate comes from the anchorFixationContext parameter, while the other arguments
            // are read from the properties the base constructor has just set.
            FrontPlateCheck = new EccentricPlateAnchorCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
            SheetPileCheck = new EccentricSheetPileAnchorAtAnchorPointCheck(scenario, SheetSection, Anchorage,  WallAnchorParameters, AnchorFixationContext, zTop, GammaFactors);
        }
    }
}
