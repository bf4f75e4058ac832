using System.ComponentModel;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Common.Enums;

namespace Business.Dralelia.Interface
{
    /// <summary>
    /// Input of a wall calculation: project type, factors, anchorage and seismic data.
    /// </summary>
    public interface IDraleliaScenario : IScenario
    {
        /// <summary>
        /// Returns a copy of the scenario.
        /// </summary>
        IDraleliaScenario CopyFrom();

        DraleliaProjectType ProjectType { get; set; }

        DraleliaCalculationMethod CalculationMethod { get; set; }
       
        /// <summary>
        /// Factors set by the user, kept apart from the factors in use.
        /// </summary>
        IDraleliaFactors CustomFactor { get; set; }

        IDraleliaFactors Factors { get; set; }

        /// <summary>
        /// DeltaF and the F0 percentage are kept with the scenario inputs.
        /// </summary>
        double DeltaF { get; set; }

        double PercentageOfF0 { get; set; }

        /// <summary>
        /// Head Wall anchors
        /// </summary>
        IAnchorage Anchor { get; set; }

        /// <summary>
        /// AnchorWall anchors
        /// </summary>
        IAnchorage TieRods { get; set; }

        /// <summary>
        /// Link between 2 walls
        /// </summary>
        IAnchorage AnchorTieRod { get; set; }

        /// <summary>
        /// Representation of strut between AnchorWall and HeadWall
        /// </summary>
        IStrut Strut { get; set; }

        /// <summary>
        /// Only taken into account when SeismicCalculation is true.
        /// </summary>
        ISeismicConditions SeismicConditions { get; set; }

        /// <summary>
        /// How levels are defined.
        /// </summary>
        ElevationDefinitionType ElevationDefinition { get; set; }

        /// <summary>
        /// Level spacing used by the calculation.
        /// </summary>
        double CalculationStep { get; set; }

        bool SeismicCalculation { get; set; }

        /// <summary>
        /// If more than 2 walls, it's the distance between the head wall and its right neighbor
        /// used for theta pressure determination
        /// </summary>
        double DistanceBetweenWalls { get; set; }

        /// <summary>
        /// Drawing settings saved with the scenario.
        /// </summary>
        IDraleliaDrawingCutOption DrawingOption { get; set; }

        /// <summary>
        /// Read only flags derived from the project type and anchorage.
        /// </summary>
        bool UseOverLength { get; }

        bool IsProjectTypeHeadWallAndAnchorWall { get; }

        bool HasProjectAnchor { get; }

        bool HasProjectAnchorWall { get; }

        bool HasProjectHeadWall { get; }

        /// <summary>
        /// Read only, derived from the anchorage data.
        /// </summary>
        double TieRodLength { get; }

        double TieRodAngle { get; }

        /// <summary>
        /// Hidden from property grids.
        /// </summary>
        [Browsable(false)]
        bool IsToPrint { get; set; }

        /// <summary>
        /// Overwrites the anchor wall soils with copies of the head wall soils.
        /// </summary>
        void CopyHeadWallSoilsToAnchorWall();
    }
}
