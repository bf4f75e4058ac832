/*
 * Draws a Caquot soil load along the full length of the wall side. It shows a solid line at a
 * height scaled from q and a dashed line at the load level, both running from x 0 to the base
 * class's _xEnd, with evenly spaced arrows between them. The constructor calls Draw after the base
 * has been built. Draw leaves everything empty when the option is off, q is zero or validation
 * fails. Otherwise it adds the arrows, a z and q tooltip, optional z and q labels, and calls
 * PrepareControl.
 */
namespace Views.Drawing.Dralelia
{
    using System.Collections.Generic;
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
    ///     Class managing the drawing of a Caquot loads of type CLs.
    /// </summary>
    public class DrawingCaquot : DrawingFullLengthObject<ICaquotSoilLoads>
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        public DrawingCaquot(
            IDraleliaScenario scenario,
            IWall wall,
            ICaquotSoilLoads item,
            SideType side,
            WallDisplayType wallType,
            double zMin,
            double zMax,
            double xMin,
            double xMax,
            Canvas container,
            UnitSystem unitSystem,
            bool drawAllWalls)
            : base(scenario, wall, item, side, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // Draw runs after the base constructor has received the side, wall and ranges that
            // Draw reads.
            this.Draw();
        }

        /// <summary>
        /// Reference elevation for the base class; it equals the level that Y uses.
        /// </summary>
        protected override double _z => this.Item.Z;

        /// <summary>
        ///     Gets the ground level of the physicall or structural wall to check applicable depth.
        /// </summary>
        protected INaturalGroundLevel _groundLevel
            =>
                this._side != SideType.BackSide
                    ? this._wall.FrontSideProperties.Soil.GroundLevel
                    : this._wall.BackSideProperties.Soil.GroundLevel;

        /// <summary>
        ///     Gets the vertical position of the diagram.
        /// </summary>
        public override double Y => this.GetPositionFromZ(this.Item.Z);

        protected override string Name => "Caquot";

        /// <summary>
        ///     Draws the Caquot loads line with arrows indicating the load directions.
        /// </summary>
        protected override void Draw()
        {
            this._shapes = new List<ReactivePath>();
            this._texts = new List<PositionableTextBlock>();

            // A zero q draws nothing, including the tooltip rows and labels.
            if (!this._scenario.DrawingOption.DrawCaquotLoads || this.Item.Q == 0) return;

            // Do not draw if item is not valid
            var itemValidatable = new CaquotSoilLoadsValidatable(this.Item, this._scenario, this._wall, this._groundLevel, this._provider);
            // Validation checks the load against the wall and the ground level from _groundLevel.
            // The back side uses the back side soil, and any other side uses the front side soil.
            if (!itemValidatable.InternalValidated()) return;

            // q divided by LoadsSoilRatio is treated as a z distance from the load level and
            // converted to a pixel offset from Y. For example, q 20 with ratio 10 puts the line at
            // the position of z - 2.
            var topHeight = this.Y - this.GetPositionFromZ(this.Item.Z - this.Item.Q / this._scenario.DrawingOption.LoadsSoilRatio);

            // Caquot horizontal line from x=0 to x end.
            var path = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0," + topHeight.ToStrInvariant() + " L " + this._xEnd.ToStrInvariant() + "," + topHeight.ToStrInvariant()),
                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = DrawingUtils.CaquotColor
            };
            this._shapes.Add(path);
            var path2 = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0,0 L " + this._xEnd.ToStrInvariant() + ",0"),
                Thickness = 1,
                ThicknessOnSelection = 2,
                Color = DrawingUtils.CaquotColor
            };
            path2.Shape.StrokeDashArray = new DoubleCollection(new[] { 2.0 });
            this._shapes.Add(path2);

            // strPath is rebuilt on every pass, so its starting value is never drawn.
            var strPath = string.Empty;
            if (this._side == SideType.FrontSide)
            {
                // Front side arrows go toward negative x: the first at -15, then steps of 30 ×
                // ArrowGap, stopping once x - 6 is no longer past _xEnd. For example, with _xEnd
                // -100 and ArrowGap 1, arrows fall at -15, -45 and -75; -105 stops the loop
                // because -111 is not greater than -100. Unlike the Boussinesq drawing, no arrow
                // is forced at either end.
                var x = -15.0;
                while (x - 6 > this._xEnd)
                {
                    // Same outline as the Boussinesq arrow: a 2-pixel-wide shaft from topHeight
                    // and a head 8 wide with its tip 2 pixels from the base line. The head is
                    // above the line for q ≥ 0 and below it otherwise.
                    if (this.Item.Q >= 0)
                        strPath = "M " + x.ToStrInvariant() + ",-2 L " + (x - 4).ToStrInvariant() + ",-8 " + (x - 1).ToStrInvariant()
                                  + ",-8 " + (x - 1).ToStrInvariant() + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant()
                                  + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ",-8 " + (x + 4).ToStrInvariant()
                                  + ",-8 Z";
                    else
                        strPath = "M " + x.ToStrInvariant() + ",2 L " + (x - 4).ToStrInvariant() + ",8 " + (x - 1).ToStrInvariant()
                                  + ",8 " + (x - 1).ToStrInvariant() + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant()
                                  + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ",8 " + (x + 4).ToStrInvariant()
                                  + ",8 Z";
                    var arrow = new ReactivePath
                    {
                        Geometry = Geometry.Parse(strPath),
                        Thickness = 2,
                        ThicknessOnSelection = 4,
                        Color = DrawingUtils.CaquotColor
                    };
                    this._shapes.Add(arrow);
                    x -= 30 * this._scenario.DrawingOption.ArrowGap;
                }
            }
            else
            {
                // Back side mirror: the first arrow is at 15, and arrows step toward positive x
                // while x + 6 stays below _xEnd.
                var x = 15.0;
                while (x + 6 < this._xEnd)
                {
                    if (this.Item.Q >= 0)
                        strPath = "M " + x.ToStrInvariant() + ",-2 L " + (x - 4).ToStrInvariant() + ",-8 " + (x - 1).ToStrInvariant()
                                  + ",-8 " + (x - 1).ToStrInvariant() + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant()
                                  + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ",-8 " + (x + 4).ToStrInvariant()
                                  + ",-8 Z";
                    else
                        strPath = "M " + x.ToStrInvariant() + ",2 L " + (x - 4).ToStrInvariant() + ",8 " + (x - 1).ToStrInvariant()
                                  + ",8 " + (x - 1).ToStrInvariant() + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant()
                                  + "," + topHeight.ToStrInvariant() + " " + (x + 1).ToStrInvariant() + ",8 " + (x + 4).ToStrInvariant()
                                  + ",8 Z";
                    var arrow = new ReactivePath
                    {
                        Geometry = Geometry.Parse(strPath),
                        Thickness = 2,
                        ThicknessOnSelection = 4,
                        Color = DrawingUtils.CaquotColor
                    };
                    this._shapes.Add(arrow);
                    x += 30 * this._scenario.DrawingOption.ArrowGap;
                }
            }


            // z is converted to system units, back to display text for the current unit system,
            // and then formatted as a depth according to ElevationDefinition.
            var zIConvertItem = this._conversionProvider.Get(DataValueType.Z) as ConversionItem<UnitsNet.Length>;
            var toolTipz = zIConvertItem.FromString(
                zIConvertItem.ToSystem(this.Item.Z),
                this._unitSystem).ToStrDepth(this._scenario.ElevationDefinition);

            this._toolTip.AddValue(
                "z",
                toolTipz,
                UnitHandler.Instance.UnitMOrFt);

            // q uses the Caquot-specific conversion type. The resulting string also becomes the q
            // label text.
            var qIConvertItem = this._conversionProvider
                .Get(DataValueType.LoadsQCaquot) as ConversionItem<double>;
            var toolTipq = qIConvertItem.FromString(
                qIConvertItem.ToSystem(this.Item.Q),
                this._unitSystem);

            this._toolTip.AddValue(
                "q",
                 toolTipq,
                 UnitHandler.Instance.UnitKNOrLbfPerLength2);

            // Both labels depend only on the drawing options; there is no detail flag here.
            if (this._scenario.DrawingOption.DrawCaquotLoadsZ) this.DrawZ();
            if (this._scenario.DrawingOption.DrawCaquotLoadsQ) this.DrawQ(topHeight, toolTipq);

            this.PrepareControl();
        }

        private void DrawQ(double topHeight, string q)
        {
            // DrawLoad value
            var textBlock = new PositionableTextBlock(this._scenario.DrawingOption.FontEnlargement)
            {
                Foreground = DrawingUtils.CaquotColor,
                Text = q
            };

            var size = new System.Windows.Size(100, 200);
            // Measuring within a 100 by 200 bound fills DesiredSize for the placement below.
            textBlock.Measure(size);

            // The text is placed in canvas coordinates, so this.Y is added. For q ≥ 0 it sits 1
            // pixel above the load line; otherwise 1 pixel below.
            if (this.Item.Q >= 0)
                textBlock.Y = this.Y + topHeight - textBlock.DesiredSize.Height - 1;
            else
                textBlock.Y = this.Y + topHeight + 1;
            // Half of _xEnd is the midpoint of a line that starts at x 0, so the text is centred
            // there.
            textBlock.X = this.X + (this._xEnd / 2) - (textBlock.DesiredSize.Width / 2);
            this._texts.Add(textBlock);
        }

        private void DrawZ()
        {
            // Because Y equals the load level, both offsets have y -10. The back side label sits
            // 14 left of x 0. The front side label sits 5 right of it and is drawn with the false
            // argument.
            if (this._side == SideType.BackSide)
            {
                var offset = new System.Windows.Point(-14, this.Y - this.GetPositionFromZ(this.Item.Z) - 10);
                this.DrawTextZ(offset, this.Item.Z);
            }
            else
            {
                var offset = new System.Windows.Point(5, this.Y - this.GetPositionFromZ(this.Item.Z) - 10);
                this.DrawTextZ(offset, this.Item.Z, false);
            }
        }
    }
}
