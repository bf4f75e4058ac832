/*
 * Groups the chosen anchor fixation with its filter, its front and back plates, and the candidate
 * anchors and database types. Refresh updates the context from a provider, a scenario and an
 * anchorage.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Anchor
{
    public interface IAnchorFixationContext
    {
        IAnchorFixationContext CopyFrom();

        /// <summary>
        /// Plate and Swivel read AnchorFixation.AnchorType through null-conditional access, so a
        /// null AnchorFixation counts as not TORREVAN.
        /// </summary>
        IAnchorFixation AnchorFixation { get; set; }

        IFilterAnchor Filter { get; set; }

        IPlate FrontPlate { get; set; }

        IPlate BackPlate { get; set; }
        
        DataBaseAnchorType DbType { get; set; }
        
        double Kt { get; set; }

        double LossOfDiameter { get; set; }

        double AsRed { get; }

        double AgRed { get; }

        List<DataBaseAnchorType> AnchorTypes { get; set; }

        List<IAnchorFixation> Anchors { get; set; }


        void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario, IAnchorage anchorage);

        bool ShowTORREVANAnchors(IDurabilityScenario scenario, IAnchorage anchorage);
    }
}
