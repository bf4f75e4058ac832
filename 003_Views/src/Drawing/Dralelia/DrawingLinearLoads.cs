/*
 * Draws one linear load on a wall drawing as a filled arrow at the load's depth, tilted by its
 * angle Alpha and with a length proportional to its force F. Draw runs from the constructor and
 * first clears the shape and text lists. It stops if the drawing option is off, F is zero or the
 * load fails validation. Otherwise it builds the arrow, the optional F, Z and Alpha labels and a
 * tooltip, then hands them to PrepareControl. The sign of F picks the layout: the arrowhead
 * offset, the Z label position and the angle arc all switch on it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using ViewModels.Shared;
using Providers.Conversion;

namespace Views.Drawing.Dralelia
{
    public class DrawingLinearLoads : DrawingObject<ILinearLoads>
    {
        /// <summary>
        /// Distance each arrowhead barb sticks out beyond the shaft edge, in drawing units.
        /// </summary>
        private const double arrowHeight = 3;
        /// <summary>
        /// Shaft thickness; the top edge of the arrow outline sits lineSize/2 above the load axis.
        /// </summary>
        private const double lineSize = 3;

        public DrawingLinearLoads(IDraleliaScenario scenario, IWall wall, ILinearLoads item, WallDisplayType wallType,
            double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, wall, item, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // Draw runs after the base constructor has finished, so anything the base sets up is
            // available to it.
            Draw();
        }

        protected override double _z
        {
            get
            {
                return Item.Z;
            }
        }

        public override double Y
        {
            get
            {
                // The vertical anchor is the load's own depth, so the term
                // GetPositionFromZ(Item.Z) - Y is zero in DrawArrow and DrawTextZ.
                return GetPositionFromZ(Item.Z);
            }
        }

        protected override string Name
        {
            get
            {
                return LanguageProvider.Get("LinearLoads");
            }
        }

        /// <summary>
        /// Length of the arrowhead along the arrow: 8 for a negative F and -8 otherwise, so the
        /// head's base is measured back from the tip in a direction that flips with the load's
        /// sign.
        /// </summary>
        private double _arrowSize
        {
            get
            {
                if (Item.F < 0)
                    return 8;
                else
                    return -8;
            }
        }

        /// <summary>
        /// Arrow length in model X units, with the same sign as F. For example, F = 40 with a
        /// LoadsWallRatio of 10 gives 4, which GetPositionFromX then turns into a drawing distance.
        /// </summary>
        private double _size
        {
            get
            {
                return Item.F / _scenario.DrawingOption.LoadsWallRatio;
            }
        }

        protected override void Draw()
        {
            // New lists on each call keep repeated Draw calls from stacking old shapes; after an
            // early return below they stay empty and nothing is shown.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            if (!_scenario.DrawingOption.DrawLinearLoads)
                return;
            // A zero force has neither length nor direction, so nothing is drawn for it.
            if (Item.F == 0)
                return;

            if (!new LinearLoadsValidatable(Item, _scenario, _wall, _provider).InternalValidated()) return;

            // DrawArrow also adds the F label, so that label is only created together with the
            // arrow.
            DrawArrow();
            if (_scenario.DrawingOption.DrawLinearLoadsZ)
                DrawTextZ();
            if (_scenario.DrawingOption.DrawLinearLoadsAlpha && Item.Alpha != 0)
                DrawTextAlpha();

            //Tooltip
            var lengthConversionItem = _conversionProvider.Get(DataValueType.Z) as ConversionItem<UnitsNet.Length>;
            // Z is taken to the system unit and back to a string in the display unit system, then
            // formatted as a depth according to the scenario's elevation definition.
            string strZ = lengthConversionItem.FromString(lengthConversionItem.ToSystem(Item.Z), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", strZ, UnitHandler.Instance.UnitMOrFt);

            var linearLoadConversionItem = _conversionProvider.Get(DataValueType.LoadsF) as ConversionItem<double>;
            // The tooltip carries F and Alpha even when their labels are switched off in the
            // drawing options.
            string strF = linearLoadConversionItem.FromString(linearLoadConversionItem.ToSystem(Item.F), _unitSystem);
            _toolTip.AddValue("F", strF, UnitHandler.Instance.UnitKNOrLbfPerLength2);

            var angleConversionItem = _conversionProvider.Get(DataValueType.LoadsAlpha) as ConversionItem<double>;
            string strAlpha = angleConversionItem.FromString(angleConversionItem.ToSystem(Item.Alpha), _unitSystem);
            _toolTip.AddValue("α", strAlpha, "°");

            PrepareControl();
        }

        /// <summary>
        /// Side on which the load acts: a negative F is the front side, zero or positive is the
        /// back side. DrawTextAlpha mirrors its arc and label by this value.
        /// </summary>
        private SideType _side
        {
            get
            {
                if (Item.F < 0)
                    return SideType.FrontSide;
                else
                    return SideType.BackSide;

            }
        }

        /// <summary>
        /// Draws an arc from the arrow's start toward its tilted direction, with the angle text
        /// beside it. Draw calls this only for a non-zero Alpha, so the else branch handles
        /// negative angles. The arc starts 20 units from the anchor on the load's side and ends at
        /// the Utils.RotateX/RotateY offsets for radius 20 and angle -Alpha; both offsets are
        /// negated for the back side.
        /// </summary>
        private void DrawTextAlpha()
        {
            var pathShape = new ReactivePath();

            var textBlock = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var angleConversionItem = _conversionProvider.Get(DataValueType.LoadsAlpha) as ConversionItem<double>;
            string strAlpha = angleConversionItem.FromString(angleConversionItem.ToSystem(Item.Alpha), _unitSystem);
            textBlock.Text = strAlpha + "°";
            var size = new Size(100, 200);
            // Measuring fills DesiredSize, which the offsets below subtract to place the text by
            // its far edge.
            textBlock.Measure(size);
            double xAdjustement = _side == SideType.FrontSide ? 20 : - 20;
            double xDecal = _side == SideType.FrontSide ? Utils.RotateY(0, -Item.Alpha, 20) : -Utils.RotateY(0, -Item.Alpha, 20);
            double yDecal = _side == SideType.FrontSide ? Utils.RotateX(0, -Item.Alpha, 20) : -Utils.RotateX(0, -Item.Alpha, 20);
            // Positive and negative angles lie on opposite sides of the axis, so the sweep flag
            // changes from 0 to 1 to bend the arc the other way; the large-arc flag stays 0.
            if (Item.Alpha > 0)
            {
                string strPath = "M " + xAdjustement.ToStrInvariant() + ",0 A 30 30 30 0 0 " + xDecal.ToStrInvariant() + ", " + yDecal.ToStrInvariant();
                if (_side == SideType.BackSide)
                {
                    // Fixed nudges of a few units (-5, +3, +7, +15, and so on) set the label just
                    // past the arc's end. The label goes left of the arc on the back side and
                    // right of it on the front side.
                    textBlock.X = X + xDecal - textBlock.DesiredSize.Width - 5;
                    textBlock.Y = Y + yDecal - textBlock.DesiredSize.Height + 3;
                }
                else
                {
                    textBlock.X = X + xDecal + 7;
                    textBlock.Y = Y + yDecal - textBlock.DesiredSize.Height + 15;
                }
                pathShape.Geometry = Geometry.Parse(strPath);
            }
            else
            {
                string strPath = "M " + xAdjustement.ToStrInvariant() + ",0 A 30 30 30 0 1 " + xDecal.ToStrInvariant() + ", " + yDecal.ToStrInvariant();
                if (_side == SideType.BackSide)
                {
                    textBlock.X = X + xDecal - textBlock.DesiredSize.Width - 7;
                    textBlock.Y = Y + yDecal - textBlock.DesiredSize.Height + 12;
                }
                else
                {
                    textBlock.X = X + xDecal + 5;
                    textBlock.Y = Y + yDecal - textBlock.DesiredSize.Height + 3;
                }
                pathShape.Geometry = Geometry.Parse(strPath);
            }
            pathShape.ThicknessOnSelection = 2;
            _shapes.Add(pathShape);
            _texts.Add(textBlock);
        }

        /// <summary>
        /// Writes the converted F value in the load colour halfway along the arrow, turned by
        /// -Alpha so it reads along the shaft.
        /// </summary>
        private void DrawF()
        {
            var linearLoadConversionItem = _conversionProvider.Get(DataValueType.LoadsF) as ConversionItem<double>;
            string strF = linearLoadConversionItem.FromString(linearLoadConversionItem.ToSystem(Item.F), _unitSystem);

            var textBlock = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            textBlock.Foreground = DrawingUtils.LinearLoadsColor;
            textBlock.Text = strF;
            var size = new Size(100, 200);
            textBlock.Measure(size);
            // Distance from the anchor to the arrow midpoint, less half the text width so the text
            // centres there. It is split into x and y with the same -Alpha rotation as the arrow.
            double xDecal = (GetPositionFromX(0) - GetPositionFromX(_size / 2) - textBlock.DesiredSize.Width / 2) * Math.Cos(Item.Alpha.ToRadians());
            double yDecal = (GetPositionFromX(0) - GetPositionFromX(_size / 2) - textBlock.DesiredSize.Width / 2) * Math.Sin(-Item.Alpha.ToRadians());
            textBlock.Y = Y + yDecal;
            textBlock.X = X + xDecal;
            var rotation = new RotateTransform(-Item.Alpha);
            textBlock.RenderTransform = rotation;
            _texts.Add(textBlock);
        }

        /// <summary>
        /// Places the Z label 14 units left of the anchor for a negative F and 5 units right
        /// otherwise, 10 units up in both cases. Y - GetPositionFromZ(Item.Z) is zero here.
        /// </summary>
        private void DrawTextZ()
        {
            if (Item.F < 0)
            {
                var location = new Point(-14, Y - GetPositionFromZ(Item.Z) - 10);
                DrawTextZ(location, Item.Z);
            }
            else
            {
                var location = new Point(5, Y - GetPositionFromZ(Item.Z) - 10);
                DrawTextZ(location, Item.Z, false);
                
            }
        }

        /// <summary>
        /// Builds the arrow as one closed outline that runs shaft top edge, barb, tip, other barb,
        /// shaft bottom edge, then back to the start. Every point is a distance along the load
        /// direction rotated by -Alpha. Take Alpha = 0 and d = GetPositionFromX(0) -
        /// GetPositionFromX(_size): the shaft spans y = -1.5 to 1 and ends at x = d - _arrowSize,
        /// the barbs reach y = -4.5 and 4, and the tip is at (d, 0).
        /// </summary>
        private void DrawArrow()
        {
            double xStart = (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Cos(-Item.Alpha.ToRadians());
            double yStart = -lineSize / 2 + (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Sin(-Item.Alpha.ToRadians()); 
            double x1 = xStart + arrowHeight * Math.Sin(-Item.Alpha.ToRadians());
            double y1 = yStart - arrowHeight * Math.Cos(-Item.Alpha.ToRadians()); 

            double xEnd = (GetPositionFromX(0) - GetPositionFromX(_size)) * Math.Cos(-Item.Alpha.ToRadians());
            double yEnd = (GetPositionFromX(0) - GetPositionFromX(_size)) * Math.Sin(-Item.Alpha.ToRadians());
            double x2 = lineSize / 2 * Math.Sin(Item.Alpha.ToRadians());
            double y2 = -0.5 + lineSize / 2 * Math.Cos(-Item.Alpha.ToRadians());


            double x3 = x2 + (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Cos(-Item.Alpha.ToRadians());
            double y3 = y2 + (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Sin(-Item.Alpha.ToRadians());
            double x4 = x3 - arrowHeight * Math.Sin(-Item.Alpha.ToRadians());
            double y4 = y3 + arrowHeight * Math.Cos(-Item.Alpha.ToRadians());

            // The first point's y reduces to -lineSize/2 because Y equals
            // GetPositionFromZ(Item.Z). The closing Z joins the outline back to that point.
            var pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0," + (GetPositionFromZ(Item.Z) - Y - lineSize / 2).ToStrInvariant() + 
                    " L " + xStart.ToStrInvariant() + "," + yStart.ToStrInvariant() +
                    " " + x1.ToStrInvariant() + "," + y1.ToStrInvariant() +
                    " " + xEnd.ToStrInvariant() + "," + yEnd.ToStrInvariant() +
                    " " + x4.ToStrInvariant() + "," + y4.ToStrInvariant() +
                    " " + x3.ToStrInvariant() + "," + y3.ToStrInvariant() +
                    " " + x2.ToStrInvariant() + "," + y2.ToStrInvariant() + 
                    " Z"),
                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = DrawingUtils.LinearLoadsColor
            };
            _shapes.Add(pathShape);

            // The F text is placed along the arrow just computed, so it is drawn only when the
            // arrow itself is.
            if (_scenario.DrawingOption.DrawLinearLoadsF)
                DrawF();
        }
    }
}
