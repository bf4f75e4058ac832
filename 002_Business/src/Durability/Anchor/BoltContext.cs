/*
 * Refresh reloads the types and the bolt list, selects the previous bolt again by name or falls
 * back to the first, then refreshes both plates. Both plates are refreshed against the head wall
 * with the head-wall parameters and flag false. Under EC35 both plates then take their diameters
 * from the chosen bolt.
 */
using System;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;

namespace Business.Durability.Anchor {
    /// <summary>
    /// Selects the bolt and sets its plates, like AnchorContext but without swivel or EC3 inputs.
    /// </summary>
    public class BoltContext : AnchorFixationContext, IBoltContext {
        public override IAnchorFixation AnchorFixation { get; set; } = new Bolt();

        public override IAnchorFixationContext CopyFrom() {
            var result = new BoltContext();
            base.CopyTo(result);
            return result;
        }

        /// <summary>
        /// TORREVAN bolts are offered only under EC35.
        /// </summary>
        public override bool ShowTORREVANAnchors(IDurabilityScenario scenario, IAnchorage anchorage) {
            return scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35;
        }

        public override void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario, IAnchorage anchorage) {
            // The types are stored on the anchorage's BoltContext, not through this.
            anchorage.BoltContext.AnchorTypes = provider.GetAnchorTypes();
            var oldBolt = AnchorFixation;
            // Outside EC35 the database type is forced to ASDO; under EC35 DbType keeps whatever
            // value it already has.
            if(!this.ShowTORREVANAnchors(scenario, anchorage)){
                this.DbType = Common.Enums.DataBaseAnchorType.ASDO;
            }
            this.Anchors = provider.GetBoltList(this.DbType, scenario.AnchorCalculationMethod, GetFilter());
            if (this.Anchors != null && this.Anchors.Count > 0) {
                if (oldBolt == null) {
                    this.AnchorFixation = this.Anchors[0];
                } else {
                    // If the old bolt's name is no longer in the list, the first bolt is chosen; a
                    // null or empty list leaves no bolt.
                    var index = Anchors.FindIndex(x => x.Name == oldBolt.Name);
                    if (index == -1)
                        index = 0;
                    this.AnchorFixation = this.Anchors[index];
                }
            } else {
                this.AnchorFixation = null;
            }
            
            FrontPlate.Refresh(provider, scenario, scenario.HeadWall, false, anchorage.HeadWallParameters, this);
            // The back plate gets the same wall, flag and parameters as the front plate.
            BackPlate.Refresh(provider, scenario, scenario.HeadWall, false, anchorage.HeadWallParameters, this);

            // Set after the plate refreshes: D is the thread diameter plus the tolerance, Da is
            // the thread diameter alone. Thread 0.03 with tolerance 0.002 gives D 0.032 and Da
            // 0.03.
            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 && this.AnchorFixation != null) {
                FrontPlate.D = this.AnchorFixation.UpsetThreadDiameter + this.AnchorFixation.Tolerance;
                FrontPlate.Da = this.AnchorFixation.UpsetThreadDiameter;

                BackPlate.D = this.AnchorFixation.UpsetThreadDiameter + this.AnchorFixation.Tolerance;
                BackPlate.Da = this.AnchorFixation.UpsetThreadDiameter;

            } 
        }
    }
}
