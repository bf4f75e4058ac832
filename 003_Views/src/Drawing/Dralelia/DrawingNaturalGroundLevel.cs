/*
 * Builds the natural ground level drawing for one side of a wall as a set of path shapes and text
 * blocks. The constructor calls Draw, which resets both lists and stops early if the NGL drawing
 * option is off or the item fails validation; otherwise DrawNGLFigure picks a profile from
 * Item.Type and adds labels and tooltips, and PrepareControl runs last. Every geometry is a
 * path-markup string in coordinates relative to the item's anchor, so a level z becomes the offset
 * GetPositionFromZ(z) - Y. The shared field _xEnd sets how far each profile runs, and the inclined
 * profile can shorten it.
 */
namespace Views.Drawing.Dralelia
{
    #region Namespaces

    using Business.Dralelia;
    using Business.Dralelia.Interface;
    using Business.Shared.Interface;
    using Common;
    using Common.Enums;
    using Common.Extensions;
    using Common.Language;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ViewModels.Shared;
    using C = Providers.Conversion;
    using Common.Utils;

    #endregion Namespaces

    /// <summary>
    /// Draws the natural ground level on one side of the wall: a horizontal, inclined, berm or
    /// embankment profile with soil hatching. It also adds labels, tooltips and, for Eurocode7 on
    /// the front side, a dashed line lowered by DeltaA.
    /// </summary>
    public class DrawingNaturalGroundLevel : DrawingFullLengthObject<INaturalGroundLevel>
    {
        #region Constructors

        public DrawingNaturalGroundLevel(
            IDraleliaScenario scenario, IWall wall, INaturalGroundLevel item, SideType side, WallDisplayType wallType, double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, wall, item, side, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // Draw runs at the end of construction, so the shapes are built when the object is
            // created.
            Draw();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Z0 is the reference level, and Y is its canvas position; every offset drawn below is
        /// measured from Y.
        /// </summary>
        protected override double _z { get { return Item.Z0; } }

        public override double Y { get { return GetPositionFromZ(Item.Z0); } }

        protected override string Name { get { return LanguageProvider.Get("NaturalGroundLevel"); } }

        #endregion Properties

        #region Draw

        #region NGL

        protected override void Draw()
        {
            // Both lists are created anew on each Draw so earlier shapes are not kept; they stay
            // empty when either early return below is taken.
            _shapes = new List<ReactivePath>(); // soil and NGL line
            _texts = new List<PositionableTextBlock>(); // given value

            // DrawNGL from Scenario DrawingOption
            if (!_scenario.DrawingOption.DrawNGL)
                return;

            // Any side other than BackSide reads the front side soil.
            ISoil soil = null;
            if (_side == SideType.BackSide)
                soil = _wall.BackSideProperties.Soil;
            else
                soil = _wall.FrontSideProperties.Soil;

            var validation = new NaturalGroundLevelValidatable(Item, _scenario, _wall, soil, _side, _provider);
            // An item that fails validation draws nothing, and PrepareControl is not reached.
            if (!validation.InternalValidated())
                return;

            DrawNGLFigure();
            // PrepareControl runs only after every shape and text has been added.
            PrepareControl();
        }

        private void DrawNGLFigure()
        {
            // Z0 is converted to the display unit system and formatted with the scenario's
            // elevation definition before it goes into the tooltip as Z with index 0.
            var conversionItem = _conversionProvider.Get(DataValueType.Z) as C.ConversionItem<UnitsNet.Length>; // this converter converts in meter
            var text = conversionItem.FromString(conversionItem.ToSystem(Item.Z0), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", "0", text, UnitHandler.Instance.UnitMOrFt);

            // Because && binds tighter than ||, this reads as Horizontal or (Inclined with Beta
            // 0), so a flat inclined level is drawn as horizontal and gets no β tooltip or arc.
            if (Item.Type == NGLType.Horizontal || Item.Type == NGLType.Inclined && Item.Beta == 0)
            {
                DrawHorizontalNGL();
            }
            else if (Item.Type == NGLType.Inclined)
            {
                _toolTip.AddValue("β", Item.Beta.ToString(), "°");
                DrawInclinedNGL();
                if (_scenario.DrawingOption.DrawNGLBeta)
                    DrawBeta();
            }
            else if (Item.Type == NGLType.Berm) DrawBermNGL();
            else if (Item.Type == NGLType.Embankment) DrawEmbankmentNGL();

            // The Z0 label is added after the profile, whichever type was drawn.
            if (_scenario.DrawingOption.DrawNGLZ0)
                DrawZ0();

            // DeltaA is used only with the Eurocode7 method and only on the front side. The
            // per-shape methods repeat the same check before they draw the dashed line.
            if (_scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 && _side == SideType.FrontSide)
            {
                // The converter variable is reused, this time for the DeltaA length.
                conversionItem = _conversionProvider.Get(DataValueType.NglDeltaA) as C.ConversionItem<UnitsNet.Length>; // this converter converts in meter
                text = conversionItem.FromString(conversionItem.ToSystem(Item.DeltaA), _unitSystem);
                _toolTip.AddValue("Δa", text, UnitHandler.Instance.UnitMOrFt);
                if (_scenario.DrawingOption.DrawNGLDeltaA) DrawDeltaA();
            }
        }

        private void DrawHorizontalNGL()
        {
            var polyline = new ReactivePath();
            // A single segment at height 0 from the anchor out to _xEnd.
            var geometry = "M 0,0 L " + _xEnd.ToStrInvariant() + ",0";

            polyline.Geometry = Geometry.Parse(geometry);
            polyline.Thickness = 2;
            polyline.ThicknessOnSelection = 4;

            // With strokes spaced 6 apart, a start of -6 on the front side puts them at -6, -12
            // and -18.
            DrawAwrySoilLines(
                _side == SideType.FrontSide ? -6 : 28,
                0); // First awry line (height of NGL 0)

            _shapes.Add(polyline);

            if (_scenario.CalculationMethod != DraleliaCalculationMethod.Eurocode7 || _side == SideType.BackSide)
                return;

            var polyline2 = new ReactivePath();
            // The dashed line's height is the canvas distance between Z0 - DeltaA and Z0; with
            // DeltaA 0 it lies on the solid line.
            var geometry2 = "M 0," +
                            ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant()) +
                            " L " + _xEnd.ToStrInvariant() + "," +
                            ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant());
            polyline2.Geometry = Geometry.Parse(geometry2);
            polyline2.Thickness = 1;
            polyline2.ThicknessOnSelection = 2;
            // A single dash value of 2 repeats as both dash and gap, each twice the stroke
            // thickness, so 2 units each at thickness 1.
            polyline2.Shape.StrokeDashArray = new DoubleCollection { 2 };
            _shapes.Add(polyline2);
        }

        private void DrawInclinedNGL()
        {
            var polyline = new ReactivePath();
            // The back side uses the opposite sign of Beta. Example: _xEnd 200 and Beta 10° give
            // height 200·tan 10° ≈ 35.3 on the front side and -35.3 on the back side.
            var beta = (_side == SideType.FrontSide) ? Item.Beta : -Item.Beta;
            var height = _xEnd * Math.Tan(beta.ToRadians());

            // Prevent to draw out of the container
            if (height > _container.ActualHeight - GetPositionFromZ(Item.Z0))
            {
                height = _container.ActualHeight - GetPositionFromZ(Item.Z0);
                _xEnd = height * Math.Tan((90 - beta).ToRadians());
            }
            else if (height < -GetPositionFromZ(Item.Z0))
            {
                height = -GetPositionFromZ(Item.Z0);
                _xEnd = height * Math.Tan((90 - beta).ToRadians());
            }
            var geometry = "M 0,0 L " + _xEnd.ToStrInvariant() + "," + height.ToStrInvariant();

            polyline.Geometry = Geometry.Parse(geometry);
            polyline.Thickness = 2;
            polyline.ThicknessOnSelection = 4;
            _shapes.Add(polyline);

            if (_scenario.CalculationMethod != DraleliaCalculationMethod.Eurocode7 || _side == SideType.BackSide)
                return;

            var polyline2 = new ReactivePath();
            // The dashed line is parallel to the slope, starting at the DeltaA offset and ending
            // at that offset plus height.
            var geometry2 = "M 0," + ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant()) + " L " + _xEnd.ToStrInvariant() + "," + ((GetPositionFromZ(Item.Z0 - Item.DeltaA) + height - Y).ToStrInvariant());
            polyline2.Geometry = Geometry.Parse(geometry2);
            polyline2.Thickness = 1;
            polyline2.ThicknessOnSelection = 2;
            polyline2.Shape.StrokeDashArray = new DoubleCollection { 2 };
            _shapes.Add(polyline2);
        }

        private void DrawBermNGL()
        {
            var polyline = new ReactivePath();
            // z1Position is the height of Z1 measured from Z0.
            var z1Position = GetPositionFromZ(Item.Z1) - Y;

            // The profile runs flat from the anchor to A, slopes to level Z1 at B, then stays at
            // Z1 out to _xEnd; A and B are placed as X minus their canvas positions.
            var geometry = "M 0,0 L " + (X - GetPositionFromX(Item.A)).ToStrInvariant() + ",0 " + (X - GetPositionFromX(Item.B)).ToStrInvariant() + "," + z1Position.ToStrInvariant() + " " + _xEnd.ToStrInvariant() + "," + z1Position.ToStrInvariant();
            polyline.Geometry = Geometry.Parse(geometry);
            polyline.Thickness = 2;
            polyline.ThicknessOnSelection = 4;
            // WPF fills an open path figure as if it were closed, so a transparent fill keeps the
            // area between the ends of the polyline unpainted.
            polyline.Shape.Fill = Brushes.Transparent;

            _shapes.Add(polyline);

            // Hatching goes under both plateaus: at the anchor and just before B on the Z1 level.
            DrawAwrySoilLines(-6, 0);

            DrawAwrySoilLines(X - GetPositionFromX(Item.B) - 6, GetPositionFromZ(Item.Z1) - Y);

            // The A, B and Z1 labels each depend on their own drawing option, but the tooltips
            // below are always added.
            if (_scenario.DrawingOption.DrawNGLA)
                DrawA();

            if (_scenario.DrawingOption.DrawNGLB)
                DrawB();

            if (_scenario.DrawingOption.DrawNGLZ1)
                DrawZ1();

            AddEmbankmentAndBermTooltips();

            if (_scenario.CalculationMethod != DraleliaCalculationMethod.Eurocode7 || _side == SideType.BackSide)
                return;

            var polyline2 = new ReactivePath();
            // The dashed line runs at the lowered level as far as A and then goes straight to B at
            // Z1; unlike the solid profile, it ends at B.
            var geometry2 = "M 0," + ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant()) + " L "
                                   + (X - GetPositionFromX(Item.A)).ToStrInvariant() + "," + ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant())
                                   + " " + (X - GetPositionFromX(Item.B)).ToStrInvariant() + "," + (z1Position.ToStrInvariant());
            polyline2.Geometry = Geometry.Parse(geometry2);
            polyline2.Thickness = 1;
            polyline2.ThicknessOnSelection = 2;
            polyline2.Shape.StrokeDashArray = new DoubleCollection { 2 };
            polyline2.Shape.Fill = Brushes.Transparent;

            _shapes.Add(polyline2);
        }

        private void DrawEmbankmentNGL()
        {
            var polyline = new ReactivePath();
            var z1Position = GetPositionFromZ(Item.Z1) - Y;

            var geometry = string.Empty;

            // Example with DistanceBetweenWalls 10 and midpoint 5: B 4 takes this full profile; A
            // 3 with B 7 takes the next branch and is cut at 5; A 6 with B 8 falls through to a
            // flat line ending at 5. This first branch places A and B as their canvas positions
            // minus X, the opposite sign from the berm.
            if (_scenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall
                || Item.B <= _scenario.DistanceBetweenWalls / 2
                || !_drawAllWalls)
            {
                geometry = "M 0,0 L " + (GetPositionFromX(Item.A) - X).ToStrInvariant() + ",0 " + (GetPositionFromX(Item.B) - X).ToStrInvariant() + "," + z1Position.ToStrInvariant() + " " + _xEnd.ToStrInvariant() + "," + z1Position.ToStrInvariant();

                if (_scenario.DrawingOption.DrawNGLA)
                    DrawA();

                if (_scenario.DrawingOption.DrawNGLB)
                    DrawB();

                if (_scenario.DrawingOption.DrawNGLZ1)
                    DrawZ1();

                DrawAwrySoilLines(GetPositionFromX(Item.B) - X + 28, GetPositionFromZ(Item.Z1) - Y);
            }
            else if (Item.B > _scenario.DistanceBetweenWalls / 2 && Item.A <= _scenario.DistanceBetweenWalls / 2)
            {
                 // The height at the midpoint comes from Utils.LinearInterpolation over the
                 // slope's ends, (A, 0) and (B, z1Position), so the profile stops partway up the
                 // slope.
                 var z = Utils.LinearInterpolation(0, z1Position, GetPositionFromX(Item.A) - X, GetPositionFromX(Item.B) - X, GetPositionFromX(_scenario.DistanceBetweenWalls / 2) - X);
                geometry = "M 0,0 L " + (GetPositionFromX(Item.A) - X).ToStrInvariant() + ",0 " + (GetPositionFromX(_scenario.DistanceBetweenWalls / 2) - X).ToStrInvariant() + "," + z.ToStrInvariant();

                if (_scenario.DrawingOption.DrawNGLA)
                    DrawA();
            }
            else
            {
                // Both A and B lie past the midpoint here, so only the flat part up to the
                // midpoint is drawn.
                geometry = "M 0,0 L " + (GetPositionFromX(_scenario.DistanceBetweenWalls / 2) - X).ToStrInvariant() + ",0";
            }

            polyline.Geometry = Geometry.Parse(geometry);
            polyline.Thickness = 2;
            polyline.ThicknessOnSelection = 4;
            polyline.Shape.Fill = Brushes.Transparent;

            _shapes.Add(polyline);
            // This hatching is added in all three branches; only the first branch also hatches the
            // Z1 level.
            DrawAwrySoilLines(28, 0); // No height NGL

            AddEmbankmentAndBermTooltips();

            if (_scenario.CalculationMethod != DraleliaCalculationMethod.Eurocode7 || _side == SideType.BackSide)
                return;

            var polyline2 = new ReactivePath();
            // The dashed line always runs to A at the lowered level and then to B at Z1, whichever
            // branch drew the solid profile.
            var geometry2 = "M 0," + ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant()) + " L "
                                   + (GetPositionFromX(Item.A) - X).ToStrInvariant() + "," + ((GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y).ToStrInvariant())
                                   + " " + (GetPositionFromX(Item.B) - X).ToStrInvariant() + "," + z1Position.ToStrInvariant();
            polyline2.Geometry = Geometry.Parse(geometry2);
            polyline2.Thickness = 1;
            polyline2.ThicknessOnSelection = 2;
            polyline2.Shape.StrokeDashArray = new DoubleCollection { 2 };
            polyline2.Shape.Fill = Brushes.Transparent;

            _shapes.Add(polyline2);
        }

        /// <summary>
        /// Adds three short strokes, each ending 7 left of and 8 below its start, with starts at x,
        /// x-6 and x-12. In path markup, a coordinate pair that follows M without a command is an
        /// implicit line, so each string is one stroke.
        /// </summary>
        private void DrawAwrySoilLines(double x, double z)
        {
            var line1 = new ReactivePath();
            var geometry1 = "M " + x.ToStrInvariant() + "," + z.ToStrInvariant() + " " + (x - 7).ToStrInvariant() + "," + (z + 8).ToStrInvariant();
            line1.Geometry = Geometry.Parse(geometry1);
            line1.Thickness = 1;
            line1.ThicknessOnSelection = 2;
            _shapes.Add(line1);

            line1 = new ReactivePath();
            geometry1 = "M " + (x - 6).ToStrInvariant() + "," + z.ToStrInvariant() + " " + (x - 13).ToStrInvariant() + "," + (z + 8).ToStrInvariant();
            line1.Geometry = Geometry.Parse(geometry1);
            line1.Thickness = 1;
            line1.ThicknessOnSelection = 2;
            _shapes.Add(line1);

            line1 = new ReactivePath();
            geometry1 = "M " + (x - 12).ToStrInvariant() + "," + z.ToStrInvariant() + " " + (x - 19).ToStrInvariant() + "," + (z + 8).ToStrInvariant();
            line1.Geometry = Geometry.Parse(geometry1);
            line1.Thickness = 1;
            line1.ThicknessOnSelection = 2;
            _shapes.Add(line1);
        }

        private void DrawZ0()
        {
            if (_side == SideType.BackSide)
            {
                // Y - GetPositionFromZ(Item.Z0) is 0, so the label sits 10 above the NGL line, at
                // x -14 on the back side and 5 on the front side.
                var location = new Point(-14, Y - GetPositionFromZ(Item.Z0) - 10);
                DrawTextZ(location, Item.Z0, true);
            }
            else
            {
                var location = new Point(5, Y - GetPositionFromZ(Item.Z0) - 10);
                DrawTextZ(location, Item.Z0, false);
            }
        }

        private void DrawZ1()
        {
            if (_side == SideType.BackSide)
            {
                // The Z1 label is placed 10 beyond B horizontally and 10 above the Z1 level.
                var location = new Point(GetPositionFromX(Item.B) - X + 10, GetPositionFromZ(Item.Z1) - Y - 10);
                DrawTextZ(location, Item.Z1, false);
            }
            else
            {
                var location = new Point(X - GetPositionFromX(Item.B) - 10, GetPositionFromZ(Item.Z1) - Y - 10);
                DrawTextZ(location, Item.Z1, true);
            }
        }

        private void DrawDeltaA()
        {
            if (_side == SideType.FrontSide)
            {
                // The label sits 10 above the dashed DeltaA line and shows Z0 - DeltaA.
                var location = new Point(5, GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y - 10);
                DrawTextZ(location, Item.Z0 - Item.DeltaA, false);
            }
            else
            {
                var location = new Point(-14, GetPositionFromZ(Item.Z0 - Item.DeltaA) - Y - 10);
                DrawTextZ(location, Item.Z0 - Item.DeltaA, true);
            }
        }

        private void DrawA()
        {
            if (_side == SideType.FrontSide)
                DrawDistanceOnX(0, 0, Item.A, true, true);
            else
                DrawDistanceOnX(0, 0, Item.A, false, false);
        }

        private void DrawB()
        {
            // The B dimension is drawn at the Z1 level rather than at the anchor's level.
            if (_side == SideType.FrontSide)
                DrawDistanceOnX(GetPositionFromZ(Item.Z1) - Y, 0, Item.B, true, true);
            else
                DrawDistanceOnX(GetPositionFromZ(Item.Z1) - Y, 0, Item.B, false, false);
        }

        private void DrawBeta()
        {
            var textBetaPath = new ReactivePath();

            var textBetaControl = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var conversionItem = _conversionProvider.Get(DataValueType.NglBeta) as C.ConversionItem<double>;
            var beta = conversionItem.FromString(conversionItem.ToSystem(Item.Beta), _unitSystem);
            textBetaControl.Text = beta + "°";
            // The label is placed below by using DesiredSize, which WPF fills in only once Measure
            // has run.
            var availableSize = new Size(100, 200);

            // Important: Call measure directly before availableSize with actual text
            textBetaControl.Measure(availableSize);

            // The arc starts 20 units from the anchor along the horizontal, on the positive side
            // for the back side and the negative side for the front side, and ends at a point that
            // Utils.RotateY and Utils.RotateX derive from Beta.
            var x = (_side == SideType.BackSide) ? 20D : -20D;
            var y = (_side == SideType.BackSide) ? Utils.RotateY(0, -Item.Beta, 20) : -Utils.RotateY(0, -Item.Beta, 20);
            var z = (_side == SideType.BackSide) ? Utils.RotateX(0, -Item.Beta, 20) : -Utils.RotateX(0, -Item.Beta, 20);

            // The arc's sweep flag is 0 for a positive Beta and 1 otherwise. The text offsets,
            // which differ by side and by sign, push the label's box away from the arc end using
            // its measured width and height.
            if (Item.Beta > 0)
            {
                var polyline = "M " + x.ToStrInvariant() + ",0 A 30 30 30 0 0 " + y.ToStrInvariant() + ", " + z.ToStrInvariant();
                if (_side == SideType.FrontSide)
                {
                    textBetaControl.X = X + y - textBetaControl.DesiredSize.Width - 5;
                    textBetaControl.Y = Y + z - textBetaControl.DesiredSize.Height + 3;
                }
                else
                {
                    textBetaControl.X = X + y + 7;
                    textBetaControl.Y = Y + z - textBetaControl.DesiredSize.Height + 15;
                }
                textBetaPath.Geometry = Geometry.Parse(polyline);
            }
            else
            {
                var polyline = "M " + x.ToStrInvariant() + ",0 A 30 30 30 0 1 " + y.ToStrInvariant() + ", " + z.ToStrInvariant();
                if (_side == SideType.FrontSide)
                {
                    textBetaControl.X = X + y - textBetaControl.DesiredSize.Width - 7;
                    textBetaControl.Y = Y + z - textBetaControl.DesiredSize.Height + 12;
                }
                else
                {
                    textBetaControl.X = X + y + 5;
                    textBetaControl.Y = Y + z - textBetaControl.DesiredSize.Height + 3;
                }
                textBetaPath.Geometry = Geometry.Parse(polyline);
            }

            // Only the selection thickness is set on the arc path.
            textBetaPath.ThicknessOnSelection = 2;
            _shapes.Add(textBetaPath);
            _texts.Add(textBetaControl);
        }

        private void AddEmbankmentAndBermTooltips()
        {
            // Z1 is formatted as a depth with the elevation definition, while a and b are shown as
            // plain converted lengths.
            var conversionItem = _conversionProvider.Get(DataValueType.Z) as C.ConversionItem<UnitsNet.Length>; // this converter converts in meter
            var text = conversionItem.FromString(conversionItem.ToSystem(Item.Z1), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", "1", text, UnitHandler.Instance.UnitMOrFt);

            conversionItem = _conversionProvider.Get(DataValueType.NglA) as C.ConversionItem<UnitsNet.Length>; // this converter converts in meter
            text = conversionItem.FromString(conversionItem.ToSystem(Item.A), _unitSystem);
            _toolTip.AddValue("a", text, UnitHandler.Instance.UnitMOrFt);

            conversionItem = _conversionProvider.Get(DataValueType.NglB) as C.ConversionItem<UnitsNet.Length>; // this converter converts in meter
            text = conversionItem.FromString(conversionItem.ToSystem(Item.B), _unitSystem);
            _toolTip.AddValue("b", text, UnitHandler.Instance.UnitMOrFt);
        }

        #endregion NGL

        #endregion Draw
    }
}
