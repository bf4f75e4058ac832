using System;
using Common.Enums;

namespace Business.Dralelia.Interface {
    /// <summary>
    /// Store the vertical loadsWall repartition
    /// </summary>
    public interface IVerticalEquilibriumResults {
        /// <summary>
        /// Returns an independent copy of the stored vertical load split.
        /// </summary>
        IVerticalEquilibriumResults CopyFrom();

        /// <summary>
        /// Summ of the vertical repartition of the vertical loads WALL
        /// </summary>
        Double RvdTotal { get; set; }
        /// <summary>
        /// Vertical loads WALL of the left side
        /// </summary>
        Double RvdLeft { get; set; }
        /// <summary>
        /// Vertical loads WALL of the right side
        /// </summary>
        Double RvdRight { get; set; }
        /// <summary>
        /// Vertical loads WALL of the hydrostatic part
        /// </summary>
        Double RvdCh { get; set; }
        /// <summary>
        /// Vertical loads WALL of external loads
        /// </summary>
        Double RvdExternal { get; set; }
        /// <summary>
        /// Vertical loads WALL of the weight of the WALL
        /// </summary>
        Double RvdDeadWeight { get; set; }

        /// <summary>
        /// Read only; tells whether the stored values can be used.
        /// </summary>
        bool Valid { get; }
    }
}
