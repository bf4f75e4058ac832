using System;
using Common.Enums;
using System.ComponentModel;

namespace Business.Shared {
    /// <summary>
    /// Allows to add scenario in the Wall
    /// </summary>
    public interface IScenario {
        String Description { get; set; }
        String PersonnalNotes { get; set; }
        /// <summary>
        /// Read only: each scenario fixes how its elevations are defined.
        /// </summary>
        ElevationDefinitionType ElevationDefinition { get; }
        /// <summary>
        /// The anchor wall and the head wall are each kept as a full wall model.
        /// </summary>
        Business.Shared.Interface.IWall AnchorWall { get; set;}
        Business.Shared.Interface.IWall HeadWall { get; set;}
    }
}
