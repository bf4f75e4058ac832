using System.Collections.Generic;
using Business.Durability.Interface;
using Business.Interfaces;

namespace Business.Dralelia.Interface
{
    /// <summary>
    /// Container for all informations computed at one level of wall
    /// There is one level every 10cm in EC  and one level for each loads in local rules
    /// </summary>
    public interface IDraleliaLevelResult : ILoads, IHasNumber
    {
        /// <summary>
        /// Returns a copy of this level result.
        /// </summary>
        IDraleliaLevelResult CopyFromResult();

        /// <summary>
        /// Wall rotation at this level.
        /// </summary>
        double Rotation { get; set; }

        /// <summary>
        /// Earth and water pressure components at this level.
        /// </summary>
        double TotalPressure { get; set; }

        double PassiveEarthPressure { get; set; }

        double ActiveEarthPressure { get; set; }

        double LeftWaterPressure { get; set; }

        double RightWaterPressure { get; set; }

        /// <summary>
        /// Wave pressure at this level.
        /// </summary>
        double WaveLoad { get; set; }

        /// <summary>
        /// index 0 is the tag
        /// </summary>
        List<double> BoussinesqLoads { get; set; }

        /// <summary>
        /// Pressure differences between the two sides at this level.
        /// </summary>
        double DifferentialHorizontalPressure { get; set; }

        double DifferentialVerticalPressure { get; set; }

        double DifferentialWaterPressure { get; set; }

        /// <summary>
        /// Point forces acting at this level.
        /// </summary>
        double ExternalHorizontalLinearForce { get; set; }
        
        double ExternalVerticalLinearForce { get; set; }

        /// <summary>
        /// Stress from the wall's own weight at this level.
        /// </summary>
        double DeadWeightDistributedVerticalStress { get; set; }

        /// <summary>
        /// External vertical stress. Equals to 0 if wall type == EmbeddedCantilever
        /// </summary>
        double ExternalVerticalDistributedStress { get; set; }

        /// <summary>
        /// External horizontal distributed stress fro caquot and distributed load
        /// </summary>
        double ExternalHorizontalDistributedStress { get; set; }

        /// <summary>
        /// Dralelia 3.02.58
        /// </summary>
        double CounterPassiveReactionHorizontalDistributedStress { get; set; }

        /// <summary>
        /// Dralelia 3.02.58
        /// </summary>
        double CounterPassiveReactionVerticalDistributedStress { get; set; }

        /// <summary>
        /// Moment from point loads at this level.
        /// </summary>
        double ExternalLinearMoment { get; set; }

        /// <summary>
        /// Total moment taken at the bottom level.
        /// </summary>
        double GlobalMomentumAtBottomLevel { get; set; }
    }
}
