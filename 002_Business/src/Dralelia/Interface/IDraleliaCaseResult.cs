using System.Collections.Generic;
using Common.Enums;

namespace Business.Dralelia.Interface
{
    /// <summary>
    /// Result of one combination and case for one wall.
    /// </summary>
    public interface IDraleliaCaseResult
    {
        IDraleliaCaseResult CopyFrom();

        CombinationType Combination { get; set; }

        WallDisplayType WallType { get; set; }

        DraleliaResultCase ResultCase { get; set; }

        /// <summary>
        ///  status of the calcultation
        /// </summary>
        DraleliaKernelErrorType Error { get; set; }

        /// <summary>
        /// Distance basse  or EFA
        /// </summary>
        double LSSP { get; set; }

        /// <summary>
        /// masse ou longueur totale requise EFA
        /// </summary>
        double Mass { get; set; }
        
        /// <summary>
        /// max bending moment
        /// </summary>
        double MMax { get; set; }

        /// <summary>
        /// Kranz results of this case.
        /// </summary>
        IKranzResults KranzResults { get; set; }

        IVerticalEquilibriumResults VerticalEquilibriumResults { get; set; }
        IGlobalEquilibriumResults GlobalEquilibriumResults { get; set; }

        /// <summary>
        /// Results at all level. Not used for EFA  => list is ordered from bottom to top
        /// </summary>
        List<IDraleliaLevelResult> LevelResults { get; set; }

        /// <summary>
        /// Bottom and top levels of the wall in this case; LSSP is given by its own getter.
        /// </summary>
        double GetZBottom();

        double GetLSSP();

        double GetZtop();

        /// <summary>
        /// When true, this case is sent to durability on export.
        /// </summary>
        bool ExportToDurability { set; get; }
    }
}
