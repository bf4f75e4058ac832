/*
 * Draws an anchor fixed to the head wall as a WPF path, with optional labels for the head-wall
 * depth, the angle and both lengths. The free length runs as a straight line from the object's
 * origin at angle Beta and ends in a box drawn around the embedded length. Draw clears the shape
 * and text lists and gives up when anchor drawing is switched off, both lengths are zero or
 * validation fails. Otherwise it fills the lists and the tooltip and then calls PrepareControl.
 * Path coordinates are relative to the object's position, which is why every label position adds X
 * and Y.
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
    /// <summary>
    /// Anchor drawing placed at ZHeadWall; the anchor-wall force arrow for the same item is drawn
    /// by DrawingAnchorAnchorWall.
    /// </summary>
    public class DrawingAnchor : DrawingObject<IAnchorage>
    {
        public DrawingAnchor(Business.Dralelia.Interface.IDraleliaScenario scenario, IAnchorage item, double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, scenario.HeadWall, item, WallDisplayType.Both, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
        }

        /// <summary>
        /// Both _z and Y come from ZHeadWall, so the anchor sits at its depth on the head wall.
        /// </summary>
        protected override double _z => Item.ZHeadWall;
        public override double Y => GetPositionFromZ(Item.ZHeadWall);
        protected override string Name => LanguageProvider.Get("Anchor");

        /// <summary>
        /// Half the thickness of the embedded box in pixels: each long edge sits this far on either
        /// side of the anchor line, so the box is 12 px thick at any scale.
        /// </summary>
        private const double _embeddedHeight = 6;

        protected override void Draw()
        {
          
            // The lists are rebuilt on each Draw, so an early return leaves no shapes or texts
            // rather than stale ones.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();
            // Drawing stops only when both lengths are zero; a single zero length still draws.
            if ((false == _scenario.DrawingOption.DrawAnchor) || (Item.LFree == 0 && Item.LEmbedded == 0 ))
                return;

            // Validation runs before any geometry, so invalid input ends drawing here and the
            // tooltip is never filled.
            var draleliaAnchorValidatable = new DraleliaAnchorValidatable(Item, _scenario, _provider);
            if (!draleliaAnchorValidatable.InternalValidated())
                return;

            DrawFigure();
            if (_scenario.DrawingOption.DrawAnchorZHeadWall)
                DrawTextZ();
            // The angle label is skipped for a Beta of 0, so DrawTextAlpha always sees a non-zero
            // angle.
            if (_scenario.DrawingOption.DrawAnchorAlpha && Item.Beta != 0)
                DrawTextAlpha();
            if (_scenario.DrawingOption.DrawAnchorLFree)
                DrawTextLFree();
            if (_scenario.DrawingOption.DrawAnchorLEmbedded)
                DrawTextLEmbedded();
            // Each tooltip value goes through its conversion item: ToSystem and then FromString
            // turn the stored value into a string in the current unit system, and the depth is
            // then formatted against the scenario's elevation definition.
            var itemz = _conversionProvider.Get(DataValueType.Z) as ConversionItem<Length>;
            var strz = itemz.FromString(itemz.ToSystem(Item.ZHeadWall), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", strz, UnitHandler.Instance.UnitMOrFt);
            var itemBeta = _conversionProvider.Get(DataValueType.StrutAlpha) as ConversionItem<double>;
            var strBeta = itemBeta.FromString(itemBeta.ToSystem(Item.Beta), _unitSystem);
            _toolTip.AddValue("α", strBeta, "°");
            var itemLFree = _conversionProvider.Get(DataValueType.AnchorLFree) as ConversionItem<Length>;
            var strLFree= itemLFree.FromString(itemLFree.ToSystem(Item.LFree), _unitSystem);
            _toolTip.AddValue("L", LanguageProvider.Get("Free"), strLFree, UnitHandler.Instance.UnitMOrFt);
            var itemLEmbedded = _conversionProvider.Get(DataValueType.AnchorLEmbedded) as ConversionItem<Length>;
            var strLEmbedded = itemLEmbedded.FromString(itemLEmbedded.ToSystem(Item.LEmbedded), _unitSystem);
            _toolTip.AddValue("L", LanguageProvider.Get("Embedded"), strLEmbedded, UnitHandler.Instance.UnitMOrFt);
            // PrepareControl runs last, once all shapes, texts and tooltip values exist.
            PrepareControl();
        }

        private void DrawFigure()
        {
            // Each length becomes pixels as the difference of two GetPositionFromX calls and is
            // then split along Beta. Example: Beta 0, a free length of 100 px and an embedded
            // length of 50 px give A (100,0), B (100,-6), C (150,-6), F (150,6) and D (100,6).
            var endXFree = (GetPositionFromX(Item.LFree) - GetPositionFromX(0)) * Math.Cos(Item.Beta.ToRadians()); // point A
            var endYFree = (GetPositionFromX(Item.LFree) - GetPositionFromX(0)) * Math.Sin(Item.Beta.ToRadians()); // point A

            var topLeftX = endXFree + _embeddedHeight * Math.Sin(Item.Beta.ToRadians()); // point B
            var topLeftY = endYFree - _embeddedHeight * Math.Cos(Item.Beta.ToRadians()); // point B

            var endXEmbedded = topLeftX + (GetPositionFromX(Item.LEmbedded) - GetPositionFromX(0)) * Math.Cos(Item.Beta.ToRadians()); // point C
            var endYEmbedded = topLeftY + (GetPositionFromX(Item.LEmbedded) - GetPositionFromX(0)) * Math.Sin(Item.Beta.ToRadians()); // point C

            var bottomLeftX = endXFree - _embeddedHeight * Math.Sin(Item.Beta.ToRadians());  // point D
            var bottomLeftY = endYFree + _embeddedHeight * Math.Cos(Item.Beta.ToRadians());  // point D

            var bottomRightX = bottomLeftX + (GetPositionFromX(Item.LEmbedded) - GetPositionFromX(0)) * Math.Cos(Item.Beta.ToRadians());  // point F
            var bottomRightY = bottomLeftY + (GetPositionFromX(Item.LEmbedded) - GetPositionFromX(0)) * Math.Sin(Item.Beta.ToRadians());  // point F

            // The path runs from the origin to A, then round the box through B, C, F and D and
            // back to A, so the free part is one line and the embedded part a closed outline
            // sharing A with it.
            ReactivePath shapeFree = new ReactivePath()
            {
                Geometry = Geometry.Parse(
                    "M 0,0" +
                    " L " + endXFree.ToStrInvariant() + "," + endYFree.ToStrInvariant() +
                    " " + topLeftX.ToStrInvariant() + "," + topLeftY.ToStrInvariant() +
                    " " + endXEmbedded.ToStrInvariant() + "," + endYEmbedded.ToStrInvariant() +
                    " " + bottomRightX.ToStrInvariant() + "," + bottomRightY.ToStrInvariant() +
                    " " + bottomLeftX.ToStrInvariant() + "," + bottomLeftY.ToStrInvariant() +
                    " " + endXFree.ToStrInvariant() + "," + endYFree.ToStrInvariant()),


                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = DrawingUtils.AnchorColor
            };
            _shapes.Add(shapeFree);
        }

        private void DrawTextLEmbedded()
        {
            PositionableTextBlock text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var itemLEmbedded = _conversionProvider.Get(DataValueType.AnchorLEmbedded) as ConversionItem<Length>;
            var strLEmbedded = itemLEmbedded.FromString(itemLEmbedded.ToSystem(Item.LEmbedded), _unitSystem);
            text.Text = strLEmbedded;

            // The label is rotated by Beta to run parallel to the anchor, and Measure with a fixed
            // 100 by 200 space fills DesiredSize, which the placement below depends on.
            RotateTransform rotateTransform = new RotateTransform(Item.Beta);
           
            text.RenderTransform = rotateTransform;

            Size availableSize = new Size(100, 200);
            text.Measure(availableSize);
            text.Foreground = DrawingUtils.AnchorColor;
            // For a positive Beta the label starts from B, on the box edge at negative offset, and
            // is moved out by its own height across the anchor; otherwise it starts from D, on the
            // opposite edge, with no height shift.
            if (Item.Beta > 0)
            {
               

                var endXFree = (GetPositionFromX(Item.LFree) - GetPositionFromX(0)) * Math.Cos(Item.Beta.ToRadians()); // point A
                var endYFree = (GetPositionFromX(Item.LFree) - GetPositionFromX(0)) * Math.Sin(Item.Beta.ToRadians()); // point A

                var topLeftX = endXFree + _embeddedHeight * Math.Sin(Item.Beta.ToRadians()); // point B
                var topLeftY = endYFree - _embeddedHeight * Math.Cos(Item.Beta.ToRadians()); // point B

                // Along the anchor the start point moves by half the embedded length in pixels
                // less half the text width, which centres the label on the embedded part.
                text.X = X + topLeftX - text.DesiredSize.Height * Math.Sin(-Item.Beta.ToRadians()) - Math.Cos(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LEmbedded / 2) + text.DesiredSize.Width / 2);
                text.Y = Y + topLeftY - text.DesiredSize.Height * Math.Cos(Item.Beta.ToRadians()) - Math.Sin(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LEmbedded / 2) +  text.DesiredSize.Width/2);
            }
            else
            {
                var endXFree = (GetPositionFromX(Item.LFree) - GetPositionFromX(0)) * Math.Cos(Item.Beta.ToRadians()); // point A
                var endYFree = (GetPositionFromX(Item.LFree) - GetPositionFromX(0)) * Math.Sin(Item.Beta.ToRadians()); // point A

                var bottomLeftX = endXFree - _embeddedHeight * Math.Sin(Item.Beta.ToRadians()); // point D
                var bottomLeftY = endYFree + _embeddedHeight * Math.Cos(Item.Beta.ToRadians()); // point D

                text.X = X + bottomLeftX - Math.Cos(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LEmbedded / 2) + text.DesiredSize.Width / 2);
                text.Y = Y + bottomLeftY - Math.Sin(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LEmbedded / 2) +  text.DesiredSize.Width/2);
            }

            _texts.Add(text);
        }

        private void DrawTextLFree()
        {
           
            PositionableTextBlock text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var itemLFree = _conversionProvider.Get(DataValueType.AnchorLFree) as ConversionItem<Length>;
            var strLFree = itemLFree.FromString(itemLFree.ToSystem(Item.LFree), _unitSystem);
            text.Text = strLFree;

            RotateTransform rotateTransform = new RotateTransform(Item.Beta);

            text.RenderTransform = rotateTransform;

            Size availableSize = new Size(100, 200);
            text.Measure(availableSize);
            text.Foreground = DrawingUtils.AnchorColor;
            // Same placement as the embedded label, but measured from the origin and along half
            // the free length; for a positive Beta the text is also moved by its height across the
            // anchor.
            if (Item.Beta > 0)
            {
                text.X = X - text.DesiredSize.Height * Math.Sin(-Item.Beta.ToRadians()) - Math.Cos(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LFree / 2) + text.DesiredSize.Width / 2);
                text.Y = Y - text.DesiredSize.Height * Math.Cos(Item.Beta.ToRadians()) - Math.Sin(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LFree / 2) + text.DesiredSize.Width / 2); 
            }
            else
            {
                text.X = X - Math.Cos(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LFree / 2) + text.DesiredSize.Width / 2);
                text.Y = Y - Math.Sin(Item.Beta.ToRadians()) * (GetPositionFromX(0) - GetPositionFromX(Item.LFree / 2) + text.DesiredSize.Width / 2);
            }
            _texts.Add(text);
        }

        private void DrawTextZ()
        {
            // Y equals GetPositionFromZ(ZHeadWall), so the second coordinate works out to -10 and
            // the depth label sits 14 px left of and 10 px above the anchor's origin.
            Point rangePoint = new Point(-14, Y - GetPositionFromZ(Item.ZHeadWall) - 10);
            DrawTextZ(rangePoint, Item.ZHeadWall, true);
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
            double startDrawing = 20;
            // The arc starts 20 px out on the horizontal at (20,0) and ends at the point that
            // Utils.RotateY and Utils.RotateX give for radius 20 and angle Beta.
            var endX = Utils.RotateY(0, Item.Beta, 20);
            var endY = Utils.RotateX(0, Item.Beta, 20);

            // Beta is never 0 here, so the else branch handles a positive Beta. The branches
            // differ in the sweep flag, 0 for a negative Beta and 1 (clockwise in WPF path syntax)
            // otherwise, and in the fixed pixel offsets of the label.
            if (Item.Beta < 0)
            {
                string shapePath = "M " + startDrawing.ToStrInvariant() + ",0" +
                               " A 30 30 30 0 0 " + endX.ToStrInvariant() + ", " + endY.ToStrInvariant();
                text.X = X + endX + 7;
                text.Y = Y + endY - text.DesiredSize.Height + 15;
                shape.Geometry = Geometry.Parse(shapePath);
            }
            else
            {
                string shapePath = "M " + startDrawing.ToStrInvariant() + ",0" +
                                " A 30 30 30 0 1 " + endX.ToStrInvariant() + ", " + endY.ToStrInvariant();
                text.X = X + endX + 5;
                text.Y = Y - text.DesiredSize.Height / 2 + 3;
                shape.Geometry = Geometry.Parse(shapePath);
            }
            // Only the selection thickness is set here; unlike the anchor outline, the arc gets no
            // thickness or colour of its own.
            shape.ThicknessOnSelection = 2;
            _shapes.Add(shape);
            _texts.Add(text);
        }
    }
}
