/*
 * Holds one wall-design scenario's inputs: the head and anchor walls, the factors, the anchorage
 * items, the strut, the seismic conditions and the drawing options, most of them created non-null
 * by default. The read-only flags are computed from ProjectType and CalculationMethod on every
 * read and say which walls, anchors and overlength checks apply. The tie rod's length and angle
 * come from the wall geometry and the tie rod attachment levels through the private Lh and Lv.
 * CopyFrom and CopyHeadWallSoilsToAnchorWall build new nested objects through each member's own
 * CopyFrom.
 */
namespace Business.Dralelia {
    using Business.Durability;
    using Business.Durability.Anchor;
    using Business.Dralelia.Interface;
    using Business.Shared;
    using Business.Shared.Interface;
    using Common.Enums;
    using Common.Extensions;

    /// <summary>   Dralelia scenario. </summary>
    public class DraleliaScenario : IDraleliaScenario {
        #region Public Methods

        /// <inheritdoc/>
        public IDraleliaScenario CopyFrom() {
            // Each nested member is copied through its own CopyFrom, and the null-conditional
            // keeps a null member null in the copy instead of throwing. Enums, numbers and flags
            // are assigned directly, and the computed flags and tie rod values need no copying
            // because they are recomputed on each read.
            return new DraleliaScenario {
                Description = Description,
                PersonnalNotes = PersonnalNotes,
                HeadWall = HeadWall?.CopyFrom(),
                AnchorWall = AnchorWall?.CopyFrom(),
                ProjectType = ProjectType,
                CalculationMethod = CalculationMethod,
                Factors = Factors?.CopyFrom(),
                CustomFactor = CustomFactor?.CopyFrom(),
                DeltaF = DeltaF,
                PercentageOfF0 = PercentageOfF0,
                Anchor = Anchor?.CopyFrom(),
                TieRods = TieRods?.CopyFrom(),
                AnchorTieRod = AnchorTieRod?.CopyFrom(),
                Strut = Strut?.CopyFrom(),
                SeismicConditions = SeismicConditions?.CopyFrom(),
                SeismicCalculation = SeismicCalculation,
                ElevationDefinition = ElevationDefinition,
                CalculationStep = CalculationStep,
                DistanceBetweenWalls = DistanceBetweenWalls,
                DrawingOption = DrawingOption?.CopyFrom(),
                IsToPrint = IsToPrint
            };
        }

        #endregion
        #region IDescriptionable

        /// <inheritdoc/>
        public string Description { get; set; }

        #endregion
        #region IPersonalNotable

        /// <inheritdoc/>
        public string PersonnalNotes { get; set; }

        #endregion

        /// <inheritdoc/>
        public IWall AnchorWall { get; set; } = new Wall();

        /// <inheritdoc/>
        public IWall HeadWall { get; set; } = new Wall();

        /// <inheritdoc/>
        public DraleliaProjectType ProjectType { get; set; }

        /// <inheritdoc/>
        public DraleliaCalculationMethod CalculationMethod { get; set; }

        /// <inheritdoc/>
        public IDraleliaFactors Factors { get; set; } = new DraleliaFactors();

        /// <inheritdoc/>
        public IDraleliaFactors CustomFactor { get; set; } = new DraleliaFactors();

        /// <inheritdoc/>
        public double DeltaF { get; set; }

        /// <inheritdoc/>
        public double PercentageOfF0 { get; set; }

        /// <inheritdoc/>
        public IAnchorage Anchor { get; set; } = new Anchorage();

        /// <inheritdoc/>
        public IAnchorage TieRods { get; set; } = new Anchorage();

        /// <inheritdoc/>
        public IAnchorage AnchorTieRod { get; set; } = new Anchorage();

        /// <inheritdoc/>
        public IStrut Strut { get; set; } = new Strut();

        /// <inheritdoc/>
        public ISeismicConditions SeismicConditions { get; set; } = new SeismicConditions();

        /// <inheritdoc/>
        public bool SeismicCalculation { get; set; }

        /// <inheritdoc/>
        public ElevationDefinitionType ElevationDefinition { get; set; }

        /// <inheritdoc/>
        public double CalculationStep { get; set; }

        /// <inheritdoc/>
        public double DistanceBetweenWalls { get; set; }

        /// <inheritdoc/>
        public IDraleliaDrawingCutOption DrawingOption { get; set; } = new DraleliaDrawingCutOption();

        /// <inheritdoc/>
        public bool IsToPrint { get; set; }

        /// <inheritdoc/>
        public bool UseOverLength => (CalculationMethod == DraleliaCalculationMethod.ClassicalMethod && (HeadWall.EarthSupport != EarthSupportType.Fixed || (ProjectType != DraleliaProjectType.AnchorWall && ProjectType != DraleliaProjectType.AnchoredWall))) || (CalculationMethod == DraleliaCalculationMethod.Eurocode7 && (ProjectType == DraleliaProjectType.CantileverWall || (ProjectType == DraleliaProjectType.AnchorWall && AnchorWall.EarthSupport == EarthSupportType.Fixed)));

        /// <inheritdoc/>
        public bool IsProjectTypeHeadWallAndAnchorWall => ProjectType == DraleliaProjectType.HeadWallAndAnchorWall;

        /// <inheritdoc/>
        public bool HasProjectAnchor => ProjectType == DraleliaProjectType.AnchorWall || ProjectType == DraleliaProjectType.AnchoredWall || ProjectType == DraleliaProjectType.HeadWallAndAnchorWall;

        /// <inheritdoc/>
        public bool HasProjectAnchorWall => ProjectType == DraleliaProjectType.AnchorWall || ProjectType == DraleliaProjectType.HeadWallAndAnchorWall;

        /// <inheritdoc/>
        public bool HasProjectHeadWall => ProjectType != DraleliaProjectType.AnchorWall;

        #region Private Properties

        /// <summary>
        /// Horizontal tie rod span: the distance between the walls, minus the horizontal offset
        /// that each wall's inclination Lambda adds between its sheet pile top and its tie rod
        /// level. Example: with a distance of 20, head wall top 0, ZHeadWall -2 and Lambda 10, the
        /// head term is 2 × tan(10°) ≈ 0.353, so Lh ≈ 19.647 before the anchor wall term. With
        /// Lambda 0 both terms are 0 and Lh equals DistanceBetweenWalls. HeadWall, AnchorWall and
        /// TieRods must be non-null here.
        /// </summary>
        private double Lh => DistanceBetweenWalls - ((HeadWall.Geometry.ZTopSheetPile - TieRods.ZHeadWall) * System.Math.Tan(HeadWall.Geometry.Lambda.ToRadians())) - ((AnchorWall.Geometry.ZTopSheetPile - TieRods.ZAnchorWall) * System.Math.Tan(AnchorWall.Geometry.Lambda.ToRadians()));

        /// <summary>
        /// The vertical span is taken as an absolute value, so it does not matter which tie rod end
        /// is higher. Example: ZAnchorWall -1 and ZHeadWall -2 give Lv = 1, and with Lh = 20
        /// TieRodLength is √(400 + 1) ≈ 20.025 and TieRodAngle is Atan(0.05) converted with
        /// FromRadians. If Lh is 0, Lv / Lh is infinite for a positive Lv, which makes Atan return
        /// π/2, and it is NaN when Lv is also 0.
        /// </summary>
        private double Lv => System.Math.Abs(TieRods.ZAnchorWall - TieRods.ZHeadWall);

        #endregion
        #region Tie rod properties

        /// <summary>   Gets a value indicating the length of the tie rod.  </summary>
        ///
        /// <value> The length of the tie rod. </value>
        public double TieRodLength => System.Math.Sqrt(System.Math.Pow(Lh, 2) + System.Math.Pow(Lv, 2));

        /// <summary>   Gets a value indicating the tie rod angle with the Z axis. </summary>
        ///
        /// <value> The tie rod angle. </value>
        public double TieRodAngle => System.Math.Atan(Lv / Lh).FromRadians();

        #endregion
        #region Public Method

        /// <summary>   Copy HeadWall soils to anchor wall.  </summary>
        public void CopyHeadWallSoilsToAnchorWall() {
            // The anchor wall's front layers are cleared before adding, so a repeated call
            // replaces them and does not append a second set. The head wall's own list is only
            // read.
            AnchorWall.FrontSideProperties.Soil.SoilLayers.Clear();
            foreach (var layer in HeadWall.FrontSideProperties.Soil.SoilLayers) {
                // The copy made by CopyFrom is added, not the head wall's layer object itself.
                AnchorWall.FrontSideProperties.Soil.SoilLayers.Add(layer.CopyFrom());
            }
            // The back side gets the same clear-then-copy as the front, so both sides of the
            // anchor wall end up with the head wall's layers in the same order.
            AnchorWall.BackSideProperties.Soil.SoilLayers.Clear();
            foreach (var layer in HeadWall.BackSideProperties.Soil.SoilLayers) {
                AnchorWall.BackSideProperties.Soil.SoilLayers.Add(layer.CopyFrom());
            }
        }

        #endregion
    }
}
