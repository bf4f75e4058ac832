/*
 * Builds a pair of plate checks of the same class for a bolted anchorage, one on the front plate
 * and one on the back plate. The class is chosen from the head wall's Eurocode case and the
 * sheet-pile type. Valid requires the base result and, when the back plate check is needed, its
 * validity as well.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Upiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems
{
    public class BoltEurocodeAnchorageItemsCheck : AbstractEurocodeAnchorageItemsCheck, IBoltEurocodeAnchorageItemsCheck
    {
        public BoltEurocodeAnchorageItemsCheck(
            IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext,
            IGammaFactors gammaFactors, IBetaFactors betaFactors,
            IWalingSfFactor walingSfFactor)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, gammaFactors, betaFactors, walingSfFactor)
        {
            // Without a sheet section, neither plate check is built and BackPlateCheck stays
            // unassigned.
            if (SheetSection == null)
                return;

            // This virtual call resolves to the override below, so the case is read from
            // Anchorage.HeadWallParameters and not from the wall anchor parameters.
            switch (EurocodeAnchoringCase)
            {
                // Case 74 with and without a swivel build the same bolt plate checks; for bolts
                // the swivel makes no difference here.
                case EnumEurocodeAnchoringCase.Case74:
                case EnumEurocodeAnchoringCase.Case74_Swivel:
                
                    if (SheetSection.Type == SheetPileType.ZPile)
                    {
                        PlateCheck = new Case74BoltZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        BackPlateCheck = new Case74BoltZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.BackPlate, GammaFactors);

                    }
                    else
                    {
                        PlateCheck = new Case74BoltUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                        BackPlateCheck = new Case74BoltUpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext,  anchorFixationContext.BackPlate, GammaFactors);

                    }
                    break;
                // All four double cases share one centric check class for both plates, whatever
                // the pile type.
                case EnumEurocodeAnchoringCase.Double_Case_C_A_E:
                case EnumEurocodeAnchoringCase.Double_Case_D_A_E:
                case EnumEurocodeAnchoringCase.Double_Case_E_A_E:
                case EnumEurocodeAnchoringCase.Double_Case_F_A_E:

                    PlateCheck = new Table63AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.FrontPlate, GammaFactors);
                    BackPlateCheck = new Table63AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck(scenario, SheetSection, Anchorage, WallAnchorParameters, AnchorFixationContext, anchorFixationContext.BackPlate, GammaFactors);

                    break;
                    
            }
             
        }
        public IEurocodePlateCheck BackPlateCheck { get; protected set; }

        public override EnumEurocodeAnchoringCase EurocodeAnchoringCase => Anchorage.HeadWallParameters.EurocodeCase.Case;

        /// <summary>
        /// Short-circuits: when the back plate check is not needed, its Valid is never read.
        /// </summary>
        public override bool Valid => base.Valid && (!BackPlateCheck.Needed || BackPlateCheck.Valid);
    }
}
