/*
 * Bolt variant of the Ec 6.13 double centric Z-pile plate, which replaces the design force with
 * the per-bolt horizontal ULS reaction. Everything else, including the suggested values computed
 * at construction, is inherited.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using DurabilityAnchorUtilities = Kernel.Durability.Anchoring.Shared.AnchorUtilities;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Zpiles
{
    public class Table613BoltDoubleCentricAnchorStandardZpileEurocodePlateCheck : AbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck, ITable613BoltDoubleCentricAnchorStandardZpileEurocodePlateCheck
    {
        public Table613BoltDoubleCentricAnchorStandardZpileEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        { }

        public override double Fed
        {
            // Because Fed is virtual, the suggested Ha computed in the base constructor already
            // uses this per-bolt value. The sheet section comes from the scenario head wall, not
            // from this check.
            get { return DurabilityAnchorUtilities.ReactionUlsHorizontalPerBolt(this._durabilityScenario, this.Anchorage, this._durabilityScenario.HeadWall.MainPicker.SheetSection, this.Anchorage.HeadWallParameters.EurocodeCase); }
        }

        public override bool IsBolt
        {
            // True for this variant.
            get { return true; }
        }
    }
}
