/*
 * Draws the force in an anchor at the anchor wall as an arrow along angle -Beta, with optional
 * labels for depth, angle and force. The arrow's length is the ULS axial reaction divided by the
 * LoadsWallRatio drawing option. A gray flag swaps in the second anchor colour and a thin shaft,
 * and an ULS flag chooses whether the force label and tooltip show the ULS or the SLS reaction.
 * Draw rebuilds the shape and text lists and stops when anchor drawing is off, the ULS reaction is
 * zero or tie-rod validation fails. Otherwise it draws the arrow, which adds the force label, then
 * the optional texts, fills the tooltip and calls PrepareControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Geometry = System.Windows.Media.Geometry;
using Business.Durability.Anchor;
using Business.Shared;
using Business.Shared.Validation;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using Providers.Conversion;
using ViewModels.Shared;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace Views.Drawing.Dralelia
{
    public class DrawingAnchorAnchorWall : DrawingObject<IAnchorage>
    {
        public DrawingAnchorAnchorWall(Business.Dralelia.Interface.IDraleliaScenario scenario, IAnchorage item, double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls, bool isGray = false, bool isUls = true)
            : base(scenario, scenario.HeadWall, item, WallDisplayType.Both, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            _isGray = isGray;
            _isUls = isUls;
        }

        /// <summary>
        /// Placed at ZAnchorWall, where the head-wall drawing uses ZHeadWall.
        /// </summary>
        protected override double _z => Item.ZAnchorWall;
        public override double Y => GetPositionFromZ(Item.ZAnchorWall);
        protected override string Name => LanguageProvider.Get("Anchor");

        private bool _isGray;
        private bool _isUls;
        private const double arrowHeight = 3;

        /// <summary>
        /// Length of the arrow head in pixels, subtracted from the shaft length so that p1 and p4
        /// stop 8 px from the tip p3; its sign follows the ULS reaction, as the sign of _size does.
        /// </summary>
        private double _arrowSize
        {
            get
            {
                return Item.ReactionUlsAxialPerUnitLength < 0 ? 8 : -8;
            }
        }

        /// <summary>
        /// Shaft thickness in pixels: 1 for a gray arrow, 3 otherwise.
        /// </summary>
        private double lineSize
        {
            get
            {
                return _isGray ? 1 : 3;
            }
        }

        /// <summary>
        /// Arrow length in model units, taken from the ULS reaction whatever _isUls is, so with
        /// _isUls false the arrow keeps its ULS length while the label shows the SLS value.
        /// </summary>
        private double _size
        {
            get { return Item.ReactionUlsAxialPerUnitLength / _scenario.DrawingOption.LoadsWallRatio; }
        }

        /// <summary>
        /// Value used by the force label, by the side choice in DrawTextZ and by the tooltip: SLS
        /// when _isUls is false, ULS otherwise.
        /// </summary>
        private double ReactionValue
        {
            get
            {
                if (!_isUls)
                {
                    return Item.ReactionSlsAxialPerUnitLength;
                }

                return Item.ReactionUlsAxialPerUnitLength;
            }
        }

        protected override void Draw()
        {
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            // A zero ULS reaction would give a zero-length arrow, so nothing is drawn; this test
            // uses the ULS value even when SLS is shown.
            if ((false == _scenario.DrawingOption.DrawAnchor) || (Item.ReactionUlsAxialPerUnitLength == 0) || Item == null)
            {
                return;
            }

            // Failed validation leaves both lists empty and the tooltip unfilled.
            var draleliaTieRodValidatable = new DraleliaTieRodValidatable(Item, _scenario, _provider);
            if (!draleliaTieRodValidatable.InternalValidated())
            {
                return;
            }

            // DrawArrow also adds the force label when DrawAnchorFed is set, so that text precedes
            // the depth and angle texts in the list.
            DrawArrow();
            if (_scenario.DrawingOption.DrawAnchorZAnchorWall)
            {
                DrawTextZ();
            }
            if (_scenario.DrawingOption.DrawAnchorAlpha && Item.Beta != 0)
            {
                DrawTextAlpha();
            }
            var itemz = _conversionProvider.Get(DataValueType.Z) as ConversionItem<Length>;
            var strz = itemz.FromString(itemz.ToSystem(Item.ZAnchorWall), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", strz, UnitHandler.Instance.UnitMOrFt);
            var itemBeta = _conversionProvider.Get(DataValueType.StrutAlpha) as ConversionItem<double>;
            var strBeta = itemBeta.FromString(itemBeta.ToSystem(Item.Beta), _unitSystem);
            _toolTip.AddValue("α", strBeta, "°");
            var itemF = _conversionProvider.Get(DataValueType.AnchorFed) as ConversionItem<Force>;
            var strF = itemF.FromString(itemF.ToSystem(ReactionValue), _unitSystem);
            _toolTip.AddValue("F", "Ed", strF, UnitHandler.Instance.UnitKNOrKips);

            PrepareControl();
        }

        private void DrawTextAlpha()
        {
            ReactivePath shape = new ReactivePath();
            PositionableTextBlock text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);

            var itemAlpha = _conversionProvider.Get(DataValueType.StrutAlpha) as ConversionItem<double>;
            var strAlpha = itemAlpha.FromString(itemAlpha.ToSystem(Item.Beta), _unitSystem);
            text.Text = strAlpha + "°";
            Size availableSize = new Size(100, 200);
            text.Measure(availableSize);
            double startDrawing = -20;
            // Mirrors the head-wall angle mark: the arc starts 20 px to the left at (-20,0), and
            // its end is the Utils rotation for -Beta with both coordinates negated.
            var endX = -Utils.RotateY(0, -Item.Beta, 20);
            var endY = -Utils.RotateX(0, -Item.Beta, 20);



            // Beta is never 0 here, so the else branch covers a negative Beta; in both branches
            // the label's measured width places it to the left of the arc end.
            if (Item.Beta > 0)
            {
                string shapePath = "M " + startDrawing.ToStrInvariant() + ",0" +
                               " A 30 30 30 0 0 " + endX.ToStrInvariant() + ", " + endY.ToStrInvariant();
                text.X = X + endX - text.DesiredSize.Width - 5;
                text.Y = Y + endY - text.DesiredSize.Height + 3;
                shape.Geometry = Geometry.Parse(shapePath);
            }
            else
            {
                string shapePath = "M " + startDrawing.ToStrInvariant() + ",0" +
                               " A 30 30 30 0 1 " + endX.ToStrInvariant() + ", " + endY.ToStrInvariant();
                text.X = X + endX - text.DesiredSize.Width - 7;
                text.Y = Y + endY - text.DesiredSize.Height + 12;
                shape.Geometry = Geometry.Parse(shapePath);
            }
            shape.ThicknessOnSelection = 2;
            _shapes.Add(shape);
            _texts.Add(text);
        }

        private void DrawF()
        {

            var itemF = _conversionProvider.Get(DataValueType.AnchorFed) as ConversionItem<Force>;
            var strF = itemF.FromString(itemF.ToSystem(ReactionValue), _unitSystem);

            PositionableTextBlock text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var color = DrawingUtils.AnchorColor;
            if (_isGray)
            {
                color = DrawingUtils.AnchorSecondColor;
            }

            text.Foreground = color;
            text.Text = strF;
            Size availableSize = new Size(100, 200);

            text.Measure(availableSize);
            // The label is centred halfway along the arrow, at half the arrow length in pixels
            // less half the text width, split along -Beta; it is then rotated by -Beta to follow
            // the shaft.
            var tmpX = (GetPositionFromX(0) - GetPositionFromX(_size / 2) - text.DesiredSize.Width / 2) * Math.Cos(Item.Beta.ToRadians());
            var tmpY = (GetPositionFromX(0) - GetPositionFromX(_size / 2) - text.DesiredSize.Width / 2) * Math.Sin(-Item.Beta.ToRadians());
            text.Y = Y + tmpY;
            text.X = X + tmpX;

            RotateTransform rotateTransform = new RotateTransform(-Item.Beta);
            text.RenderTransform = rotateTransform;
            _texts.Add(text);
        }

        private void DrawTextZ()
        {
            Point rangePoint;
            // A negative reaction puts the depth label 14 px left of the origin and any other
            // value 5 px right; the y term is zero because Y equals GetPositionFromZ(ZAnchorWall),
            // so y is -10 either way.
            if (ReactionValue < 0)
            {
                rangePoint = new Point(-14, Y - GetPositionFromZ(Item.ZAnchorWall) - 10);
                DrawTextZ(rangePoint, Item.ZAnchorWall, true);
            }
            else
            {
                rangePoint = new Point(5, Y - GetPositionFromZ(Item.ZAnchorWall) - 10);
                DrawTextZ(rangePoint, Item.ZAnchorWall);
            }
        }

        private void DrawArrow()
        {

            // Points are relative to the origin, along -Beta. Example: Beta 0, lineSize 3, a
            // negative reaction so _arrowSize is 8, and an arrow length D in pixels give start
            // (0,-1.5), p1 (D-8,-1.5), p2 (D-8,-4.5), tip p3 (D,0), p5 (D-8,4), p4 (D-8,1), then
            // back to (0,1).
            double p1X = (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Cos(-Item.Beta.ToRadians());
            double p1Y = -lineSize / 2 + (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Sin(-Item.Beta.ToRadians());
            double p2X = p1X + arrowHeight * Math.Sin(-Item.Beta.ToRadians());
            double p2Y = p1Y - arrowHeight * Math.Cos(-Item.Beta.ToRadians());

            double p3X = (GetPositionFromX(0) - GetPositionFromX(_size)) * Math.Cos(-Item.Beta.ToRadians());
            double p3Y = (GetPositionFromX(0) - GetPositionFromX(_size)) * Math.Sin(-Item.Beta.ToRadians());
                         
            double offsetX = lineSize / 2 * Math.Sin(Item.Beta.ToRadians());
            // For Beta 0, offsetY reduces to 1 at any lineSize, so the lower shaft edge sits at y
            // 1 while the upper edge is at -lineSize/2.
            double offsetY = -(lineSize / 2) + 1 + (lineSize / 2) * Math.Cos(-Item.Beta.ToRadians());

            double p4X =  offsetX + (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Cos(-Item.Beta.ToRadians());
            double p4Y =  offsetY + (GetPositionFromX(0) - GetPositionFromX(_size) - _arrowSize) * Math.Sin(-Item.Beta.ToRadians());
            double p5X =  p4X - arrowHeight * Math.Sin(-Item.Beta.ToRadians());
            double p5Y =  p4Y + arrowHeight * Math.Cos(-Item.Beta.ToRadians());

            var color = DrawingUtils.AnchorColor;
            if (_isGray)
            {
                color = DrawingUtils.AnchorSecondColor;
            }

            // The start y, GetPositionFromZ(ZAnchorWall) - Y - lineSize/2, is -lineSize/2 because
            // Y is that same position; the closing Z joins the lower edge back to it.
            ReactivePath shape = new ReactivePath()
            {
                Geometry = Geometry.Parse("M " + "0" + "," + (GetPositionFromZ(Item.ZAnchorWall) - Y - lineSize / 2).ToStrInvariant() + " L " + p1X.ToStrInvariant() + ", " + p1Y.ToStrInvariant() + " " + p2X.ToStrInvariant() + ", " + p2Y.ToStrInvariant() + " " + p3X.ToStrInvariant() + ", " + p3Y.ToStrInvariant()+ " " + p5X.ToStrInvariant() + ", " + p5Y.ToStrInvariant() + " " + p4X.ToStrInvariant() + ", " + p4Y.ToStrInvariant() + " " + offsetX.ToStrInvariant() + ", " + offsetY.ToStrInvariant() + " Z"),
                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = color
            };
            _shapes.Add(shape);

            // forces
            if (_scenario.DrawingOption.DrawAnchorFed)
            {
                // Called only from here, so the force label appears only together with the arrow.
                DrawF();
            }
        }
    }
}
