/*
 * Draws a Boussinesq strip load beside a wall. It shows a solid line at a height scaled from q, a
 * dashed base line at the load's level, and arrows between the two. On the front side the load
 * extends toward negative x, and on the back side toward positive x. The constructor stores the
 * side and detail settings, then calls Draw. Draw sets _xStart and _xEnd from the distances a and
 * a + L; DrawArrow callers, DrawQ and DrawZ all depend on those fields, so they run after that
 * step. Draw also fills a four-row tooltip and, depending on the drawing options, adds labels for
 * z, q, a and L before calling PrepareControl.
 */
namespace Views.Drawing.Dralelia
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Business.Dralelia;
    using Business.Dralelia.Interface;
    using Business.Shared.Interface;

    using Common.Enums;
    using Common.Extensions;
    using Common.Language;

    using Providers.Conversion;

    using ViewModels.Shared;

    /// <summary>
    ///     Class managing the drawing of a Boussinesq loads of type CLs.
    /// </summary>
    public class DrawingBoussinesq : DrawingObject<IBoussinesqLoads>
    {
        #region Fields

        /// <summary>
        ///     Side: front side or back side.
        /// </summary>
        protected readonly SideType _side;

        /// <summary>
        /// When false, the z and a labels are omitted. The q and L labels depend only on the
        /// drawing options.
        /// </summary>
        private readonly bool _drawAllDetails;

        /// <summary>
        /// Canvas offset of the far end of the load, relative to X. It is set in Draw and read by
        /// the arrow placement, DrawQ and DrawZ.
        /// </summary>
        private double _xEnd;

        /// <summary>
        /// Canvas offset of the near end of the load (distance a from the wall), relative to X.
        /// </summary>
        private double _xStart;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        public DrawingBoussinesq(
            IDraleliaScenario scenario,
            IWall wall,
            IBoussinesqLoads item,
            SideType side,
            WallDisplayType wallType,
            bool drawAllDetails,
            double zMin,
            double zMax,
            double xMin,
            double xMax,
            Canvas container,
            UnitSystem unitSystem,
            bool drawAllWalls)
            : base(scenario, wall, item, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // These fields must be set before Draw, which reads _side, _drawAllDetails and
            // _wallType.
            this._wallType = wallType;
            this._wall = wall;
            this._side = side;
            this._drawAllDetails = drawAllDetails;
            // Draw runs only after every field above is set.
            this.Draw();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the ground level of the physicall or structural wall to check applicable depth.
        /// </summary>
        protected INaturalGroundLevel _groundLevel
            => this._side != SideType.BackSide ? this._wall.FrontSideProperties.Soil.GroundLevel : this._wall.BackSideProperties.Soil.GroundLevel;

        /// <summary>
        /// Reference elevation for the base class; it matches the level that Y uses.
        /// </summary>
        protected override double _z => this.Item.Z;

        /// <summary>
        ///     Gets the vertical position of the diagram.
        /// </summary>
        public override double Y => this.GetPositionFromZ(this.Item.Z);

        protected override string Name => "Boussinesq";

        #endregion

        #region Methods

        /// <summary>
        ///     Draws the Boussinesq loads line with arrows indicating the load directions.
        /// </summary>
        protected override void Draw()
        {
            this._shapes = new List<ReactivePath>();
            this._texts = new List<PositionableTextBlock>();

            // A zero load draws nothing: no line, arrows, tooltip rows or labels.
            if (!this._scenario.DrawingOption.DrawBoussinesqLoads || this.Item.Q == 0) return;

            // Do not draw if item is not valid
            var itemValidatable = new BoussinesqLoadsValidatable(this.Item, this._scenario, this._wall, this._wallType, this._groundLevel, this._provider);
            // The validator gets the ground level from _groundLevel. The back side uses the back
            // side soil, and every other side uses the front side soil.
            if (!itemValidatable.InternalValidated()) return;

            // The load height is q divided by LoadsSoilRatio, treated as a z distance from the
            // load level and converted to a pixel offset from Y. For example, q 20 with ratio 10
            // places the line at the pixel position of z - 2, measured from Y.
            var topHeight = this.Y - this.GetPositionFromZ(this.Item.Z - this.Item.Q / this._scenario.DrawingOption.LoadsSoilRatio);
            // Front side distances are mirrored to negative offsets. For example, if
            // GetPositionFromX maps 1 unit to 10 pixels, a 2 and L 3 give _xStart -20 and _xEnd
            // -50 on the front side, and 20 and 50 on the back side.
            this._xEnd = this._side == SideType.FrontSide
                ? this.GetPositionFromX(0) - this.GetPositionFromX(this.Item.L + this.Item.A)
                : this.GetPositionFromX(this.Item.L + this.Item.A) - this.GetPositionFromX(0);
            this._xStart = this._side == SideType.FrontSide
                ? this.GetPositionFromX(0) - this.GetPositionFromX(this.Item.A)
                : this.GetPositionFromX(this.Item.A) - this.GetPositionFromX(0);

            var path = new ReactivePath
            {
                Geometry = Geometry.Parse(
                    "M " + this._xStart.ToStrInvariant() + "," + topHeight.ToStrInvariant() + " L " + this._xEnd.ToStrInvariant() + ","
                    + topHeight.ToStrInvariant()),
                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = DrawingUtils.BoussinesqColor
            };

            this._shapes.Add(path);
            // The dashed line at offset 0 marks the load's own level between the same two ends.
            var path2 = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + this._xStart.ToStrInvariant() + ",0 L " + this._xEnd.ToStrInvariant() + ",0"),
                Thickness = 1,
                ThicknessOnSelection = 2,
                Color = DrawingUtils.BoussinesqColor
            };
            path2.Shape.StrokeDashArray = new DoubleCollection(new[] { 2.0 });
            this._shapes.Add(path2);

            // Arrows at both ends are always drawn; the loops below add the intermediate ones.
            this.DrawArrow(this._xStart, topHeight);
            this.DrawArrow(this._xEnd, topHeight);

            // Arrow in the middle
            if (this._side == SideType.FrontSide)
            {
                // Starts 15 past _xStart, steps by 15 × ArrowGap, and stops within 10 of _xEnd.
                // For example, with _xStart -20, _xEnd -80 and ArrowGap 1, arrows are drawn at
                // -35, -50 and -65; the next step, -80, fails because -90 is not greater than -80.
                var i = this._xStart - 15;
                while (i - 10 > this._xEnd)
                {
                    this.DrawArrow(i, topHeight);
                    i -= 15 * this._scenario.DrawingOption.ArrowGap;
                }
            }
            else
            {
                // Mirror of the front side loop, using positive offsets.
                var i = this._xStart + 15;
                while (i + 10 < this._xEnd)
                {
                    this.DrawArrow(i, topHeight);
                    i += 15 * this._scenario.DrawingOption.ArrowGap;
                }
            }


            // z is formatted as a depth according to ElevationDefinition. The a and L values below
            // are converted but shown as plain lengths.
            var zIConvertItem = this._conversionProvider.Get(DataValueType.Z) as ConversionItem<UnitsNet.Length>;
            var toolTipz = zIConvertItem.FromString(
                zIConvertItem.ToSystem(this.Item.Z),
                this._unitSystem).ToStrDepth(this._scenario.ElevationDefinition);

            this._toolTip.AddValue(
                "z",
                toolTipz,
                UnitHandler.Instance.UnitMOrFt);

            var aIConvertItem = this._conversionProvider
                .Get(DataValueType.LoadsA) as ConversionItem<UnitsNet.Length>;
            var toolTipa = aIConvertItem.FromString(
                   aIConvertItem.ToSystem(this.Item.A),
                   this._unitSystem);

            this._toolTip.AddValue(
             "a",
                toolTipa,
                UnitHandler.Instance.UnitMOrFt);

            var lIConvertItem = this._conversionProvider
                .Get(DataValueType.LoadsL) as ConversionItem<UnitsNet.Length>;
            var toolTipL = lIConvertItem.FromString(
                lIConvertItem.ToSystem(this.Item.L),
                this._unitSystem);

            this._toolTip.AddValue(
             "L",
                toolTipL,
                UnitHandler.Instance.UnitMOrFt);

            // q uses a plain double conversion and a unit of force per squared length. The same
            // string becomes the text of the q label.
            var qIConvertItem = this._conversionProvider
                .Get(DataValueType.LoadsQ) as ConversionItem<double>;
            var toolTipq = qIConvertItem.FromString(
                qIConvertItem.ToSystem(this.Item.Q),
                this._unitSystem);

            this._toolTip.AddValue(
                "q",
                 toolTipq,
                 UnitHandler.Instance.UnitKNOrLbfPerLength2);

            // The z and a labels need _drawAllDetails in addition to their own drawing option.
            if (this._scenario.DrawingOption.DrawBoussinesqLoadsZ && this._drawAllDetails) this.DrawZ();
            if (this._scenario.DrawingOption.DrawBoussinesqLoadsQ) this.DrawQ(topHeight, toolTipq);
            if (this._scenario.DrawingOption.DrawBoussinesqLoadsA && this._drawAllDetails) this.DrawA();
            if (this._scenario.DrawingOption.DrawBoussinesqLoadsL) this.DrawL();

            this.PrepareControl();
        }

        /// <summary>
        ///     Draws an arrow at the given horizontal position and down to the top of the loads.
        /// </summary>
        private void DrawArrow(double x, double topHeight)
        {
            // Builds a closed outline: a 2-pixel-wide shaft from topHeight to 8 pixels off the
            // base line, and a head 8 wide whose tip is 2 pixels from the base line. The sign of q
            // decides whether the head is above the base line (negative y) or below it.
            var strPath = string.Empty;
            if (this.Item.Q >= 0)
                strPath = "M " + x.ToStrInvariant() + ",-2 L " + (x - 4).ToStrInvariant() + ",-8 " + (x - 1).ToStrInvariant()
                          + ",-8 " + (x - 1).ToStrInvariant() + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant()
                          + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ",-8 " + (x + 4).ToStrInvariant() + ",-8 Z";
            else
                strPath = "M " + x.ToStrInvariant() + ",2 L " + (x - 4).ToStrInvariant() + ",8 " + (x - 1).ToStrInvariant() + ",8 "
                          + (x - 1).ToStrInvariant() + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ","
                          + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ",8 " + (x + 4).ToStrInvariant() + ",8 Z";

            var arrow = new ReactivePath { Geometry = Geometry.Parse(strPath), Thickness = 2, ThicknessOnSelection = 4, Color = DrawingUtils.BoussinesqColor };
            this._shapes.Add(arrow);
        }

        private void DrawA()
        {
            // The two flags passed to DrawDistanceOnX come from the sign of q and the side. The
            // measured span runs from x 0 to a.
            if (this._side == SideType.FrontSide)
                if (this.Item.Q >= 0)
                    this.DrawDistanceOnX(0, 0, this.Item.A, true, true);
                else
                    this.DrawDistanceOnX(0, 0, this.Item.A, false, true);
            else if (this.Item.Q >= 0)
                this.DrawDistanceOnX(0, 0, this.Item.A, true, false);
            else
                this.DrawDistanceOnX(0, 0, this.Item.A, false, false);
        }

        private void DrawL()
        {
            // Uses the same flag choice as DrawA, with the span running from a to a + L.
            if (this._side == SideType.FrontSide)
                if (this.Item.Q >= 0)
                    this.DrawDistanceOnX(0, this.Item.A, this.Item.L + this.Item.A, true, true);
                else
                    this.DrawDistanceOnX(0, this.Item.A, this.Item.L + this.Item.A, false, true);
            else if (this.Item.Q >= 0)
                this.DrawDistanceOnX(0, this.Item.A, this.Item.L + this.Item.A, true, false);
            else
                this.DrawDistanceOnX(0, this.Item.A, this.Item.L + this.Item.A, false, false);
        }

        private void DrawQ(double topHeight, string q)
        {
            // Measuring within a 100 by 200 bound fills DesiredSize, which the placement below
            // uses.
            var textBlock = new PositionableTextBlock(this._scenario.DrawingOption.FontEnlargement) { Foreground = DrawingUtils.BoussinesqColor, Text = q };
            var size = new Size(100, 200);
            textBlock.Measure(size);
            // The text is placed in canvas coordinates, so Y and X are added to the offsets. For q
            // ≥ 0 it sits 1 pixel above the load line; otherwise 1 pixel below it.
            if (this.Item.Q >= 0)
                textBlock.Y = this.Y + topHeight - textBlock.DesiredSize.Height - 1;
            else
                textBlock.Y = this.Y + topHeight + 1;
            // Centres the text on the midpoint of _xStart and _xEnd.
            textBlock.X = this.X + ((this._xEnd + this._xStart) / 2) - (textBlock.DesiredSize.Width / 2);
            this._texts.Add(textBlock);
        }

        private void DrawZ()
        {
            // Because Y is the load level, every offset has y -10. The label goes near _xStart or
            // _xEnd depending on the side and the sign of q, shifted 10 left or 2 right. The false
            // argument is passed only for the right-shifted cases.
            if (this._side == SideType.BackSide)
            {
                if (this.Item.Q >= 0)
                {
                    var offset = new Point(this._xStart - 10, this.Y - this.GetPositionFromZ(this.Item.Z) - 10);
                    this.DrawTextZ(offset, this.Item.Z);
                }
                else
                {
                    var offset = new Point(this._xEnd + 2, this.Y - this.GetPositionFromZ(this.Item.Z) - 10);
                    this.DrawTextZ(offset, this.Item.Z, false);
                }
            }
            else
            {
                if (this.Item.Q >= 0)
                {
                    var offset = new Point(this._xStart + 2, this.Y - this.GetPositionFromZ(this.Item.Z) - 10);
                    this.DrawTextZ(offset, this.Item.Z, false);
                }
                else
                {
                    var offset = new Point(this._xEnd - 10, this.Y - this.GetPositionFromZ(this.Item.Z) - 10);
                    this.DrawTextZ(offset, this.Item.Z);
                }
            }
        }

        #endregion
    }
}
