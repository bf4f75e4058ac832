/*
 * Draws one anchorage as a straight rod from the head wall toward the anchor wall, in a layout
 * chosen by DrawingAnchorMode. In Left mode the rod runs from the head wall to the canvas position
 * of _xMax. In Right mode it ends at canvas x 0. Any other mode spans the distance between the
 * walls. Draw first clears the shape and text lists and stops if the anchor option is off or the
 * tie rod fails validation. Otherwise it builds the path relative to the head-wall point, adds
 * optional elevation labels and two Z tooltip rows, and finishes with PrepareControl. Both the
 * path and the anchor-wall label read the rod end from _xEnd.
 */
namespace Views.Drawing.Dralelia
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    using Business.Durability.Anchor;
    using Business.Dralelia.Interface;
    using Business.Shared.Interface;

    using Common.Enums;
    using Common.Extensions;
    using Common.Language;
    using Common.Utils;

    using Providers.Conversion;

    using ViewModels.Shared;

    /// <summary>
    ///     Class managing the drawing of a horizontal tieback.
    /// </summary>
    public class DrawingAnchorHeadWallAndAnchorWall : DrawingObject<IAnchorage>
    {
        #region Fields

        /// <summary>
        /// When true, the rod uses the secondary anchor color and a dash pattern of 4 on, 4 off.
        /// </summary>
        private readonly bool _isGray;

        /// <summary>
        /// Chooses how _xEnd is computed and which labels appear: Right mode skips the head-wall
        /// label, and Left mode skips the anchor-wall label.
        /// </summary>
        private readonly DrawingAnchorMode _drawingAnchorMode;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        public DrawingAnchorHeadWallAndAnchorWall(
            IDraleliaScenario scenario,
            IAnchorage item,
            double zMin,
            double zMax,
            double xMin,
            double xMax,
            System.Windows.Controls.Canvas container,
            UnitSystem unitSystem,
            bool drawAllWalls,
            bool isGray,
            DrawingAnchorMode drawingAnchorMode)
            : base(
                scenario,
                scenario.HeadWall,
                item,
                WallDisplayType.Both,
                zMin,
                zMax,
                xMin,
                xMax,
                container,
                unitSystem,
                drawAllWalls)
        {
            this._isGray = isGray;
            this._drawingAnchorMode = drawingAnchorMode;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reference elevation for the base class; it is the same level that Y uses.
        /// </summary>
        protected override double _z => this.Item.ZHeadWall;

        /// <summary>
        /// Horizontal offset of the rod end from X, recomputed on every read.
        /// </summary>
        private double _xEnd
        {
            get
            {
                // In Right mode, returning -X puts the end on canvas x 0. In Left mode, the offset
                // reaches the canvas position of _xMax.
                if (this._drawingAnchorMode == DrawingAnchorMode.Right) return -this.X;
                if (this._drawingAnchorMode == DrawingAnchorMode.Left) return this.GetPositionFromX(this._xMax) - this.X;

                // Full view: the end sits at DistanceBetweenWalls from x 0. When Lambda is 0, the
                // position is returned with no adjustment.
                var xEnd = this.GetPositionFromX(this._scenario.DistanceBetweenWalls) - this.X;
                if (this._scenario.AnchorWall.Geometry.Lambda == 0) return xEnd;

                // Pixel height between the anchor wall's sheet-pile top and the anchor point on
                // that wall. It is taken as an absolute value, so the order of the two levels does
                // not matter.
                var zDist = Math.Abs(
                    this.GetPositionFromZ(this._scenario.AnchorWall.Geometry.ZTopSheetPile)
                    - this.GetPositionFromZ(this.Item.ZAnchorWall));
                // The sign of Lambda picks -5 or 5 as the second argument to Utils.RotateX. Lambda
                // 0 never reaches this line.
                if (this._scenario.AnchorWall.Geometry.Lambda < 0) xEnd = Utils.RotateX(xEnd, -5, zDist);
                else xEnd = Utils.RotateX(xEnd, 5, zDist);

                return xEnd;
            }
        }

        /// <summary>
        /// Because Y is the head-wall level, GetPositionFromZ(ZHeadWall) - Y in Draw is always 0,
        /// so both path forms start at (0,0).
        /// </summary>
        public override double Y => this.GetPositionFromZ(this.Item.ZHeadWall);

        #endregion

        #region Methods

        protected override string Name => LanguageProvider.Get("Anchor");

        protected override void Draw()
        {
            // The lists are replaced before any early return, so a hidden or invalid anchor leaves
            // nothing behind from an earlier draw.
            this._shapes = new List<ReactivePath>();
            this._texts = new List<PositionableTextBlock>();

            if (!this._scenario.DrawingOption.DrawAnchor) return;
            // Do not draw if item is not valid
            var itemValidatable = new DraleliaTieRodValidatable(this.Item, this._scenario, this._provider);
            // If the tie rod fails validation, the path, labels, tooltip rows and PrepareControl
            // are all skipped.
            if (!itemValidatable.InternalValidated()) return;

            var color = DrawingUtils.AnchorColor;
            if (this._isGray) color = DrawingUtils.AnchorSecondColor;

            // In split modes the rod starts at the head wall (0,0) and ends at anchor-wall height.
            // In the full view it likewise starts at head-wall height at x 0 and ends at _xEnd on
            // the anchor-wall level. Numbers go through ToStrInvariant so the path
            // mini-language always gets '.' decimals.
            var path = new ReactivePath
            {
                Geometry = this._drawingAnchorMode == DrawingAnchorMode.Right || this._drawingAnchorMode == DrawingAnchorMode.Left
                    ? Geometry.Parse(
                        "M 0,0 L " + this._xEnd.ToStrInvariant()
                        + ","
                        + (this.GetPositionFromZ(this.Item.ZAnchorWall) - this.Y).ToStrInvariant())
                    : Geometry.Parse(
                        "M 0,"
                        + (this.GetPositionFromZ(this.Item.ZHeadWall) - this.Y).ToStrInvariant()
                        + " L "
                        + this._xEnd.ToStrInvariant()
                        + ","
                        + (this.GetPositionFromZ(this.Item.ZAnchorWall) - this.Y).ToStrInvariant()),
                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = color
            };

            // The dash pattern is set on the Shape after construction, so only the gray variant is
            // dashed.
            if (this._isGray) path.Shape.StrokeDashArray = new DoubleCollection(new[] { 4.0, 4.0 });
            this._shapes.Add(path);

            // Labels are placed by offsets relative to (X, Y). Since Y is the head-wall level, the
            // head-wall label sits 14 left of and 10 above the rod start.
            if (this._scenario.DrawingOption.DrawAnchorZHeadWall) this.DrawTextZHeadWall();
            if (this._scenario.DrawingOption.DrawAnchorZAnchorWall) this.DrawTextZAnchorWall();

            // The elevation is converted to system units with ToSystem and back to display text
            // for the current unit system with FromString. ToStrDepth then formats it according to
            // the scenario's ElevationDefinition.
            var zIConvertItem = this._conversionProvider.Get(DataValueType.Z) as ConversionItem<UnitsNet.Length>;
            var toolTipZHeadWall = zIConvertItem.FromString(
                zIConvertItem.ToSystem(this.Item.ZHeadWall),
                this._unitSystem).ToStrDepth(this._scenario.ElevationDefinition);

            this._toolTip.AddValue(
               "Z",
              LanguageProvider.Get("AnchorHeadWall"),
               toolTipZHeadWall,
               UnitHandler.Instance.UnitMOrFt);

            // Same conversion as the head-wall row, applied to the anchor-wall end.
            var zAIConvertItem = this._conversionProvider.Get(DataValueType.Z) as ConversionItem<UnitsNet.Length>;
            var toolTipZAnchorWall = zAIConvertItem.FromString(
                zAIConvertItem.ToSystem(this.Item.ZAnchorWall),
                this._unitSystem).ToStrDepth(this._scenario.ElevationDefinition);

            this._toolTip.AddValue(
                "Z",
                LanguageProvider.Get("AnchorAnchorWall"),
                toolTipZAnchorWall,
                UnitHandler.Instance.UnitMOrFt);

            // Reached only when the whole rod has been drawn.
            this.PrepareControl();
        }

        private void DrawTextZHeadWall()
        {
            if(this._drawingAnchorMode == DrawingAnchorMode.Right) return;
            // Y - GetPositionFromZ(ZHeadWall) is 0, so the offset is (-14, -10).
            var offset = new Point(-14, this.Y - this.GetPositionFromZ(this.Item.ZHeadWall) - 10);
            this.DrawTextZ(offset, this.Item.ZHeadWall);
        }

        private void DrawTextZAnchorWall()
        {
            // Left mode shows no anchor-wall label.
            if (this._drawingAnchorMode == DrawingAnchorMode.Left) return;
            Point offset;
            if (this._drawingAnchorMode == DrawingAnchorMode.Right)
            {
                // In Right mode the label sits 5 past the rod end (x 0 on the canvas). In the full
                // view it sits 5 past the rod end at the anchor wall. Either way it is 10 above
                // anchor-wall height.
                offset = new Point(this._xEnd + 5, this.GetPositionFromZ(this.Item.ZAnchorWall) - this.Y - 10);
                this.DrawTextZ(offset, this.Item.ZAnchorWall, false);
            }
            else
            {
                offset = new Point(this._xEnd + 5, this.GetPositionFromZ(this.Item.ZAnchorWall) - this.Y - 10);
                this.DrawTextZ(offset, this.Item.ZAnchorWall, false);
            }
        }
        #endregion
    }
}
