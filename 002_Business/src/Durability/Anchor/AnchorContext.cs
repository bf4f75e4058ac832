/*
 * Picks the anchor for one anchorage and keeps its two plates in step with it. Refresh reloads the
 * anchor types and the anchor list from the provider, then selects the previous anchor again by
 * name, or the first one. It then refreshes the front plate against the head wall and the back
 * plate against the anchor wall. Under EC35 it also sets both plates' diameters from the anchor.
 * ShowTORREVANAnchors decides whether DbType keeps its value or is forced to ASDO before the list
 * is loaded.
 */
using System;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;

namespace Business.Durability.Anchor
{
    public class AnchorContext : AnchorFixationContext, IAnchorContext
    {
        public override IAnchorFixation AnchorFixation { get; set; } = new Anchor();

        /// <summary>
        /// When no anchor is selected, the base CopyTo returns right after copying the null anchor,
        /// so the copy keeps default plates, filter, DbType, Kt and loss of diameter.
        /// </summary>
        public override IAnchorFixationContext CopyFrom() {
            var result = new AnchorContext();
            base.CopyTo(result);
            return result;
        }

        /// <summary>
        /// TORREVAN anchors are offered only when no swivel is involved and the method is not
        /// eccentric. Under EC35, a swivel on the anchor wall counts only when an anchor wall
        /// exists or anchor mode is on.
        /// </summary>
        public override bool ShowTORREVANAnchors(IDurabilityScenario scenario, IAnchorage anchorage) {
            return !(scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 ?
                anchorage.HeadWallParameters.EurocodeCase.IsSwivelPresent || (anchorage.AnchorWallParameters.EurocodeCase.IsSwivelPresent && (scenario.IsAnchorWallPresent || Common.Configuration.ConfigurationHandler.DurabilityIsAnchorMode)) :
                anchorage.HeadWallParameters.EccentricCase.IsSwivelPresent)
                && scenario.AnchorCalculationMethod != AnchorCalculationMethod.Eccentric;
        }

        public override void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario, IAnchorage anchorage){
            anchorage.AnchorContext.AnchorTypes = provider.GetAnchorTypes();
            
            // Kept so the same anchor can be picked again by name once the list is replaced.
            var oldAnchor = AnchorFixation;
            // The head-wall swivel flag is read from the case that matches the method. The anchor
            // wall adds its Eurocode swivel flag only when an anchor wall exists or anchor mode is
            // on; its eccentric case is never consulted. The result is passed inverted to
            // GetAnchorList.
            var showSwivel = scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 ?               
                anchorage.HeadWallParameters.EurocodeCase.IsSwivelPresent:
                anchorage.HeadWallParameters.EccentricCase.IsSwivelPresent;
            
            if (scenario.IsAnchorWallPresent || Common.Configuration.ConfigurationHandler.DurabilityIsAnchorMode){
                showSwivel |= anchorage.AnchorWallParameters.EurocodeCase.IsSwivelPresent;
            }
            // Without TORREVAN anchors the list comes from the default database type.
            if(!this.ShowTORREVANAnchors(scenario, anchorage)){
                this.DbType = Common.Enums.DataBaseAnchorType.ASDO;
            }
            // Kt is passed only for EC3. Other methods pass NaN.
            this.Anchors = provider.GetAnchorList(this.DbType,(scenario.CalculationMethod == Common.Enums.CalculationMethod.EC3?
                Kt : double.NaN),!showSwivel, 
                scenario.AnchorCalculationMethod, GetFilter());
            // Selection example: if the old anchor's name sits at index 3 of the new list, index 3
            // is chosen; if the name is gone, index 0; a null or empty list leaves no anchor at
            // all.
            if (this.Anchors != null && this.Anchors.Count > 0)
            {
                if (oldAnchor == null)
                {
                    this.AnchorFixation = this.Anchors[0];
                }
                else
                {
                   var indexOfOld = Anchors.FindIndex(x => x.Name == oldAnchor.Name);
                   if (indexOfOld == -1) 
                       indexOfOld = 0;
                    this.AnchorFixation = this.Anchors[indexOfOld];
                }
            }
            else
            {
                this.AnchorFixation = null;
            }

            // Both plates are refreshed after the anchor is chosen because they receive this
            // context. The front plate gets the head wall with flag false, the back plate the
            // anchor wall with flag true.
            this.FrontPlate.Refresh(provider, scenario, scenario.HeadWall, false, anchorage.HeadWallParameters, this);
            this.BackPlate.Refresh(provider, scenario, scenario.AnchorWall, true, anchorage.AnchorWallParameters, this);

            // These run after the plate refreshes, so these values are the ones left in place.
            // With an upset thread diameter of 0.05 and a tolerance of 0.003, D becomes 0.053 and
            // Da 0.05 on both plates.
            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 &&  this.AnchorFixation != null)
            {
                FrontPlate.D = this.AnchorFixation.UpsetThreadDiameter + this.AnchorFixation.Tolerance;
                FrontPlate.Da = this.AnchorFixation.UpsetThreadDiameter;

                BackPlate.D = this.AnchorFixation.UpsetThreadDiameter + this.AnchorFixation.Tolerance;
                BackPlate.Da = this.AnchorFixation.UpsetThreadDiameter;

            }
        }
    }
}
