/*
 * Anchor variant of the Ec 6.13 double centric Z-pile plate: it only reports IsBolt as false and
 * inherits the resistance, the Ha limit and the suggested values, which the base constructor
 * computes.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public class Table613AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck : AbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck, ITable613AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck
    {
        public Table613AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        public override bool IsBolt
        {
            // False here, and this variant keeps the inherited Fed.
            get { return false; }
        }
    }
}
