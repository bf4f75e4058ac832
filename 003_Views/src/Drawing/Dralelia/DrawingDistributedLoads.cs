/*
 * Builds the canvas shapes and labels for one distributed load on a wall. The result is a filled
 * arrow at each end, a line joining their far ends, evenly spaced intermediate arrows, optional
 * labels for the two depths, the two load values and the angle, and tooltip entries for all five
 * values. The constructor calls Draw at once. Draw resets the _shapes and _texts lists and returns
 * early when drawing is switched off, both load values are zero or validation fails; otherwise it
 * fills both lists and then calls PrepareControl. Shape coordinates are offsets from the anchor Y,
 * the canvas position of Item.Z, while label positions add Y explicitly. Load values become
 * lengths by division by LoadsWallRatio, and Item.Alpha tilts arrows and labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Utils;
using Common.Language;
using Common.Extensions;
using ViewModels;
using Business.Shared.Interface;
using Providers.Conversion;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Shared;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Represents drawing object for distributed loads.
    /// </summary>
    public class DrawingDistributedLoads : DrawingObject<IDistributedLoads>
    {
        #region Fields

        /// <summary>
        /// The height of arrows.
        /// </summary>
        private const double arrowHeight = 4.5;

        /// <summary>
        /// The size of the line.
        /// </summary>
        private const double lineSize = 1;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Views.Drawing.Dralelia.DrawingDistributedLoads"/> class.
        /// </summary>
        /// <param name="scenario">Scenario.</param>
        /// <param name="wall">Wall.</param>
        /// <param name="item">Item.</param>
        /// <param name="wallType">Wall type.</param>
        /// <param name="zMin">Minimum z.</param>
        /// <param name="zMax">Maximum z.</param>
        /// <param name="xMin">Minimum x.</param>
        /// <param name="xMax">Maximum x.</param>
        /// <param name="container">Container.</param>
        /// <param name="unitSystem">Unit system.</param>
        /// <param name="drawAllWalls">If set to <c>true</c> draw all walls.</param>
        public DrawingDistributedLoads(IDraleliaScenario scenario, IWall wall, IDistributedLoads item, WallDisplayType wallType,
                                       double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls) :
        base(scenario, wall, item, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // Drawing happens during construction, so the shape and text lists are complete as
            // soon as the object exists, built from the drawing options in effect at that moment.
            Draw();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the x from z.
        /// </summary>
        /// <returns>The x from z.</returns>
        /// <param name="z">Z.</param>
        private double GetXFromZSheetPile(double z)
        {
            // Returns a horizontal offset for a point at vertical offset z from the anchor. The
            // result is 0 when the wall's Lambda is 0 or ZTopSheetPile is less than Item.Z.
            double x = 0;

            if (_wall.Geometry.Lambda == 0 || _wall.Geometry.ZTopSheetPile < Item.Z)
            {
                return x;
            }

            // Y equals GetPositionFromZ(Item.Z), so the first and last terms cancel and distance
            // is simply |z|; for z = 40 the distance is 40.
            double distance = Math.Abs(GetPositionFromZ(Item.Z) - z - Y);
            // The sign of Lambda selects the angle passed to Utils.RotateX: -5 when negative, 5
            // when positive, always starting from x = 0.
            if (_wall.Geometry.Lambda < 0)
            {
                x = Utils.RotateX(x, -5, distance);
            }
            else
            {
                x = Utils.RotateX(x, 5, distance);
            }

            return x;
        }

        #endregion

        #region Commun Implementation

        /// <summary>
        /// Gets the z.
        /// </summary>
        /// <returns>The z.</returns>
        protected override double _z
        {
            get
            {
                return Item.Z;
            }
        }

        /// <summary>
        /// Gets the y.
        /// </summary>
        /// <value>The y.</value>
        public override double Y
        {
            get
            {
                // This anchor is the origin for every shape built in this class; DrawArrow(..., 0)
                // places the first end arrow exactly on it.
                return GetPositionFromZ(Item.Z);
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        protected override string Name
        {
            get
            {
                return LanguageProvider.Get("DistributedLoads");
            }
        }

        /// <summary>
        /// Draw this instance.
        /// </summary>
        protected override void Draw()
        {
            // The lists are recreated on each call, so a repeated Draw replaces the earlier shapes
            // and labels instead of appending to them.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            // When this returns, the lists stay empty and PrepareControl is never reached, so the
            // load shows nothing, not even a tooltip.
            if (!_scenario.DrawingOption.DrawDistributedLoads ||
                (Item.Q1 == 0 && Item.Q2 == 0))
            {
                return;
            }

            // Input rejected by DistributedLoadsValidatable is not drawn, which keeps the geometry
            // below away from values that validation refuses.
            if (!new DistributedLoadsValidatable(Item, _scenario, _wall, _provider).InternalValidated())
            {
                return;
            }

            // Vertical canvas span between the two depths. It is the offset of the second end
            // arrow and the bound of the intermediate-arrow loop; if Item.Z maps to 100 and
            // Item.Z2 to 250, height is 150.
            double height = GetPositionFromZ(Item.Z2) - GetPositionFromZ(Item.Z);

            // Each end arrow returns a point at the far end of its shaft, and DrawLine joins those
            // two points to outline the load profile.
            Point p1 = DrawArrow(Item.Q1, 0);
            Point p2 = DrawArrow(Item.Q2, height);

            DrawLine(p1, p2);

            // Intermediate arrows are placed every 20 × ArrowGap canvas units from offset 0; with
            // ArrowGap 1 and height 150, z takes 0, 20, …, 140.
            double z = 0;

            while (z < height)
            {
                double q = 0;
                // Equal end values skip interpolation, so a uniform load uses Q1 directly at every
                // step.
                if (Item.Q1 == Item.Q2)
                {
                    q = Item.Q1;
                }
                else
                {
                    q = Utils.LinearInterpolation(Item.Q1, Item.Q2, 0, height, z);
                }

                // An arrow is drawn only when it is more than 15 units short of the second end
                // arrow and its scaled length exceeds one twentieth of _xMax − _xMin. With _xMax −
                // _xMin = 200, |q / LoadsWallRatio| must exceed 10.
                if (height - z > 15 && Math.Abs(q / _scenario.DrawingOption.LoadsWallRatio) > (_xMax - _xMin) / 20)
                {
                    DrawArrow(q, z);
                }

                z += 20 * _scenario.DrawingOption.ArrowGap;
            }

            // Each label group is controlled by its own drawing option, independently of the
            // others.
            if (_scenario.DrawingOption.DrawDistributedLoadsZ1)
                DrawTextZ1();
            if (_scenario.DrawingOption.DrawDistributedLoadsZ2)
                DrawTextZ2();
            if (_scenario.DrawingOption.DrawDistributedLoadsZ2)
                DrawTextZ2();
            if (_scenario.DrawingOption.DrawDistributedLoadsQ1)
                DrawQ1();
            if (_scenario.DrawingOption.DrawDistributedLoadsQ2)
                DrawQ2();
            // The angle label is also omitted for a zero angle, where there would be no arc to
            // draw.
            if (_scenario.DrawingOption.DrawDistributedLoadsAlpha && Item.Alpha != 0)
                DrawTextAlpha();

            // The tooltip receives both depths, both loads and the angle, each converted for the
            // current unit system. Depths are additionally formatted by ToStrDepth with the
            // scenario's elevation definition.
            var conversionZ1 = _conversionProvider.Get(Common.Enums.DataValueType.Z) as ConversionItem<Length>;
            var strZ1 = conversionZ1.FromString(conversionZ1.ToSystem(Item.Z), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", "1", strZ1, UnitHandler.Instance.UnitMOrFt);

            var conversionQ1 = _conversionProvider.Get(DataValueType.DistributedLoadsQ) as ConversionItem<double>;
            var strQ1 = conversionQ1.FromString(conversionQ1.ToSystem(Item.Q1), _unitSystem);
            _toolTip.AddValue("Q", "1", strQ1, UnitHandler.Instance.UnitKNOrLbfPerLength2);

            var conversionZ2 = _conversionProvider.Get(Common.Enums.DataValueType.Z) as ConversionItem<Length>;
            var strZ2 = conversionZ2.FromString(conversionZ2.ToSystem(Item.Z2), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", "2", strZ2, UnitHandler.Instance.UnitMOrFt);

            var conversionQ2 = _conversionProvider.Get(DataValueType.DistributedLoadsQ) as ConversionItem<double>;
            var strQ2 = conversionQ2.FromString(conversionQ2.ToSystem(Item.Q2), _unitSystem);
            _toolTip.AddValue("Q", "2", strQ2, UnitHandler.Instance.UnitKNOrLbfPerLength2);

            var conversionAlpha = _conversionProvider.Get(DataValueType.LoadsAlpha) as ConversionItem<double>;
            var strAlpha = conversionAlpha.FromString(conversionAlpha.ToSystem(Item.Alpha), _unitSystem);
            _toolTip.AddValue("α", strAlpha, "°");

            // PrepareControl runs only after every shape, text and tooltip value exists, and only
            // on the path that actually drew something.
            PrepareControl();
        }

        /// <summary>
        /// Draws the text alpha.
        /// </summary>
        private void DrawTextAlpha()
        {
            // The sign of Q1 chooses the side: negative values put the arc on the back side,
            // starting at x = 20, and others on the front side, starting at x = −20.
            SideType side = Item.Q1 < 0 ? SideType.BackSide : SideType.FrontSide;

            ReactivePath reactivePath = new ReactivePath();
            PositionableTextBlock label1 = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var conversion = _conversionProvider.Get(Common.Enums.DataValueType.LoadsAlpha) as ConversionItem<double>;
            var x = conversion.FromString(conversion.ToSystem(Item.Alpha), _unitSystem);
            label1.Text = x + "°";
            Size size = new Size(100, 200);
            label1.Measure(size);

            double x1 = side == SideType.BackSide ? 20 : -20;

            // The arc end comes from Utils.RotateY and RotateX with radius 20 and angle −Alpha,
            // negated on the front side so the two sides mirror each other.
            double x2 = side == SideType.BackSide ? Utils.RotateY(0, -Item.Alpha, 20) : -Utils.RotateY(0, -Item.Alpha, 20);
            double y2 = side == SideType.BackSide ? Utils.RotateX(0, -Item.Alpha, 20) : -Utils.RotateX(0, -Item.Alpha, 20);

            // The sign of Alpha picks the arc's sweep flag: 0 for positive angles and 1 otherwise.
            // Each branch has its own small label offsets beside the arc end.
            if (Item.Alpha > 0)
            {

                // Invariant formatting keeps '.' as the decimal separator, which Geometry.Parse
                // requires whatever the current culture.
                string data = "M " + x1.ToStrInvariant() + ",0 A 30 30 30 0 0 " + x2.ToStrInvariant() + ", " + y2.ToStrInvariant();

                if (side == SideType.FrontSide)
                {
                    label1.X = X + x2 - label1.DesiredSize.Width - 5;
                    label1.Y = Y + y2 - label1.DesiredSize.Height + 3;
                }
                else
                {
                    label1.X = X + x2 + 7;
                    label1.Y = Y + y2 - label1.DesiredSize.Height + 15;
                }

                reactivePath.Geometry = Geometry.Parse(data);
            }
            else
            {
                string data = "M " + x1.ToStrInvariant() + ",0 A 30 30 30 0 1 " + x2.ToStrInvariant() + ", " + y2.ToStrInvariant();

                if (side == SideType.FrontSide)
                {
                    label1.X = X + x2 - label1.DesiredSize.Width - 7;
                    label1.Y = Y + y2 - label1.DesiredSize.Height + 12;
                }
                else
                {
                    label1.X = X + x2 + 5;
                    label1.Y = Y + y2 - label1.DesiredSize.Height + 3;
                }
                reactivePath.Geometry = Geometry.Parse(data);
            }


            // Only the selection thickness is set here; no Thickness or Color is assigned to the
            // arc.
            reactivePath.ThicknessOnSelection = 2;

            _shapes.Add(reactivePath);
            _texts.Add(label1);
        }

        /// <summary>
        /// Draws the q1.
        /// </summary>
        private void DrawQ1()
        {
            var conversion = _conversionProvider.Get(DataValueType.DistributedLoadsQ) as ConversionItem<double>;
            var s = conversion.FromString(conversion.ToSystem(Item.Q1), _unitSystem);
            PositionableTextBlock label1 = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            label1.Foreground = DrawingUtils.DistributedLoadsColor;
            label1.Text = s;

            // The label is rotated by −Alpha, the same tilt the arrows get from Item.Alpha.
            RotateTransform rotateTransform1 = new RotateTransform(-Item.Alpha);
            label1.RenderTransform = rotateTransform1;

            Size size = new Size(100, 200);
            // Measuring inside a 100 × 200 bound fills DesiredSize, which the placement below
            // needs for centring and offsetting.
            label1.Measure(size);

            double x = Item.Q1 / _scenario.DrawingOption.LoadsWallRatio;

            // The local names are swapped: y is the horizontal offset added to X and x1 the
            // vertical one added to Y. With Alpha 0, y is GetPositionFromX(0) −
            // GetPositionFromX(x/2) − width/2 and x1 is −label height, placing the label just
            // above the arrow's midpoint.
            double y = -label1.DesiredSize.Height * Math.Sin(Item.Alpha.ToRadians()) + (GetPositionFromX(0) - GetPositionFromX(x / 2) - label1.DesiredSize.Width / 2) * Math.Cos(Item.Alpha.ToRadians());
            double x1 = -label1.DesiredSize.Height * Math.Cos(Item.Alpha.ToRadians()) + (GetPositionFromX(0) - GetPositionFromX(x / 2) - label1.DesiredSize.Width / 2) * Math.Sin((-Item.Alpha).ToRadians());

            label1.Y = Y + x1;
            label1.X = X + y;
            _texts.Add(label1);
        }

        /// <summary>
        /// Draws the q2.
        /// </summary>
        private void DrawQ2()
        {
            var conversion = _conversionProvider.Get(Common.Enums.DataValueType.DistributedLoadsQ) as ConversionItem<double>;
            var s = conversion.FromString(conversion.ToSystem(Item.Q2), _unitSystem);
            PositionableTextBlock label1 = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            label1.Foreground = DrawingUtils.DistributedLoadsColor;
            label1.Text = s;

            Size size = new Size(100, 200);
            label1.Measure(size);

            // Placement mirrors DrawQ1 at the second depth. The span between the two depths is
            // added vertically and no label-height offset is applied, so the label's top sits at
            // the second arrow's level.
            double length = Item.Q2 / _scenario.DrawingOption.LoadsWallRatio;
            double y = (GetPositionFromX(0) - GetPositionFromX(length / 2) - label1.DesiredSize.Width / 2) * Math.Cos(Item.Alpha.ToRadians());
            double x = GetPositionFromZ(Item.Z2) - GetPositionFromZ(Item.Z) + (GetPositionFromX(0) - GetPositionFromX(length / 2) - label1.DesiredSize.Width / 2) * Math.Sin((-Item.Alpha).ToRadians());
            label1.Y = Y + x;
            label1.X = X + y;

            RotateTransform rotateTransform1 = new RotateTransform(-Item.Alpha);
            label1.RenderTransform = rotateTransform1;

            _texts.Add(label1);
        }

        /// <summary>
        /// Draws the text z1.
        /// </summary>
        private void DrawTextZ1()
        {
            // The vertical term Y − GetPositionFromZ(Item.Z) is 0, so the label sits 10 units
            // above the anchor. It goes at x = −14 with true for negative loads, and at x = 5 with
            // false otherwise.
            if (Item.Q1 < 0)
            {
                Point p1 = new Point(-14, Y - GetPositionFromZ(Item.Z) - 10);
                DrawTextZ(p1, Item.Z, true);
            }
            else
            {
                Point p1 = new Point(5, Y - GetPositionFromZ(Item.Z) - 10);
                DrawTextZ(p1, Item.Z, false);
            }
        }

        /// <summary>
        /// Draws the text z2.
        /// </summary>
        private void DrawTextZ2()
        {
            if (Item.Q2 < 0)
            {
                // The second depth label follows the wall offset at the second depth via
                // GetXFromZSheetPile and sits 10 units above it, on the side chosen by the sign of
                // Q2.
                Point p1 = new Point(GetXFromZSheetPile(GetPositionFromZ(Item.Z2) - GetPositionFromZ(Item.Z)) - 14, GetPositionFromZ(Item.Z2) - Y - 10);
                DrawTextZ(p1, Item.Z2, true);
            }
            else
            {
                Point p1 = new Point(GetXFromZSheetPile(GetPositionFromZ(Item.Z2) - GetPositionFromZ(Item.Z)) + 5, GetPositionFromZ(Item.Z2) - Y - 10);
                DrawTextZ(p1, Item.Z2, false);
            }
        }

        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="p1">P1.</param>
        /// <param name="p2">P2.</param>
        private void DrawLine(Point p1, Point p2)
        {
            string data = "M " + p1.X.ToStrInvariant() + "," + p1.Y.ToStrInvariant() + " L " + p2.X.ToStrInvariant() + "," + p2.Y.ToStrInvariant();
            ReactivePath reactivePath = new ReactivePath();
            reactivePath.Geometry = Geometry.Parse(data);
            reactivePath.Thickness = 2;
            reactivePath.ThicknessOnSelection = 4;
            reactivePath.Color = DrawingUtils.DistributedLoadsColor;

            _shapes.Add(reactivePath);
        }

        /// <summary>
        /// Draws the arrow.
        /// </summary>
        /// <returns>The arrow.</returns>
        /// <param name="q">The load value.</param>
        /// <param name="z">The z coordinate.</param>
        private Point DrawArrow(double q, double z)
        {
            // length is the load scaled by LoadsWallRatio; it sets how far the shaft end lies from
            // the wall along angle Alpha.
            double length = q / _scenario.DrawingOption.LoadsWallRatio;

            // The sign of a follows the load. With arrowHeight 4.5 it sets the head's half-angle,
            // and c1 = √(8² + 4.5²) ≈ 9.18 is the head's side length.
            double a = q < 0 ? 8 : -8;
            double x = GetXFromZSheetPile(z);

            // beta adds the head angle to Alpha, so the head tilts with the load; for Alpha 0 and
            // a = −8, Atan(−8 / 4.5) is about −60.6°.
            double beta = Item.Alpha + Math.Atan(a / arrowHeight).FromRadians();
            double c1 = Math.Sqrt(Math.Pow(a, 2) + Math.Pow(arrowHeight, 2));
            double x1 = -x - c1 * Math.Sin(beta.ToRadians());
            double y1 = -c1 * Math.Cos((-beta).ToRadians()) - z;

            // Points 1–2 and 4–5 form the two sides of the head, each pulled 4 units along the
            // tilted axis; point 3 is the shaft end at the scaled length and point 6 lies 1 unit
            // from it.
            double x2 = x1 - 4 * Math.Sin((-Item.Alpha).ToRadians());
            double y2 = y1 + 4 * Math.Cos(Item.Alpha.ToRadians());

            double x3 = -x - (GetPositionFromX(0) - GetPositionFromX(length)) * Math.Cos(Item.Alpha.ToRadians());
            double y3 = (GetPositionFromX(0) - GetPositionFromX(length)) * Math.Sin(Item.Alpha.ToRadians()) - z;

            double beta1 = Item.Alpha + Math.Atan(a / -arrowHeight).FromRadians();
            double x4 = -x + c1 * Math.Sin(beta1.ToRadians());
            double y4 = c1 * Math.Cos(beta1.ToRadians()) - z;

            double x5 = x4 - 4 * Math.Sin(Item.Alpha.ToRadians());
            double y5 = y4 - 4 * Math.Cos(Item.Alpha.ToRadians());

            double x6 = x3 - 1 * Math.Sin((-Item.Alpha).ToRadians());
            double y6 = y3 + 1 * Math.Cos(Item.Alpha.ToRadians());

            // The path starts at (x, z) at the wall and writes every computed point negated, then
            // closes with Z. The outline runs from the wall to one head side, out to the shaft end
            // and back along the other head side.
            string data = "M " + (x).ToStrInvariant() + "," + (z).ToStrInvariant() + " " +
                                "L " + (-x1).ToStrInvariant() + "," + (-y1).ToStrInvariant() + " " +
                                (-x2).ToStrInvariant() + "," + (-y2).ToStrInvariant() + " " +
                                (-x3).ToStrInvariant() + "," + (-y3).ToStrInvariant() + " " +
                                (-x6).ToStrInvariant() + "," + (-y6).ToStrInvariant() + " " +
                                (-x5).ToStrInvariant() + "," + (-y5).ToStrInvariant() + " " +
                                (-x4).ToStrInvariant() + "," + (-y4).ToStrInvariant() + " Z";
            ReactivePath reactivePath = new ReactivePath();
            reactivePath.Geometry = Geometry.Parse(data);
            reactivePath.Thickness = 2;
            reactivePath.ThicknessOnSelection = 4;
            reactivePath.Color = DrawingUtils.DistributedLoadsColor;
            _shapes.Add(reactivePath);

            // A value equal to Item.Q1 returns the shaft end (−x3, −y3); every other call returns
            // (−x6, −y6), 1 unit further along, and DrawLine joins these two points.
            if (q == Item.Q1)
            {
                return new Point(-x3, -y3);
            }
            else
            {
                return new Point(-x6, -y6);
            }
        }
        #endregion
    }
}
