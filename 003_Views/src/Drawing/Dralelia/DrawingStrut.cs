/*
 * Builds the drawing of a strut on the head wall at level Z: an 80-unit line leaving the wall at
 * angle Alpha and a 40-unit bar across its far end, with optional Z and angle labels and a
 * tooltip. Draw resets the shape and text lists and returns with them empty when anchor drawing is
 * off or validation fails. Otherwise it fills both lists and ends with PrepareControl. All
 * coordinates are offsets from the strut's point on the wall, whose canvas height Y is the
 * position of Z.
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
    using Common.Utils;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ViewModels.Shared;
    using C = Providers.Conversion;

    #endregion Namespaces

    public class DrawingStrut : DrawingObject<IStrut>
    {
        /// <summary>
        /// Length of the strut line from the wall to its end bar.
        /// </summary>
        private const double _length = 80;

        /// <summary>
        /// Half the length of the end bar, which therefore spans 40; it is also the radius used for
        /// the angle arc.
        /// </summary>
        private const double _height = 20;

        /// <summary>
        /// The constructor body is empty; the wall is always scenario.HeadWall and the display type
        /// is always Both.
        /// </summary>
        public DrawingStrut(IDraleliaScenario scenario, IStrut item, double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, scenario.HeadWall, item, WallDisplayType.Both, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
        }

        protected override double _z { get { return Item.Z; } }

        public override double Y { get { return GetPositionFromZ(Item.Z); } }

        protected override string Name { get { return LanguageProvider.Get("Strut"); } }

        #region Draw

        protected override void Draw()
        {
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            // DrawAnchor from Scenario DrawingOption
            if (!_scenario.DrawingOption.DrawAnchor)
                return;

            var validation = new StrutValidatable(Item, _scenario, _wall, _provider);
            if (!validation.InternalValidated())
                return;

            // Example: Alpha 0 gives the end (-80, 0); Alpha 30° gives about (-69.3, 40), which is
            // lower on the canvas because y grows downward.
            var l = -_length * Math.Cos(Item.Alpha.ToRadians());
            var h = _length * Math.Sin(Item.Alpha.ToRadians());

            _shapes.Add(new ReactivePath { Geometry = Geometry.Parse("M 0,0 L " + l.ToStrInvariant() + "," + h.ToStrInvariant()), Thickness = 2, ThicknessOnSelection = 4, Color = DrawingUtils.AnchorColor });

            // The offsets (±20·sin α, ±20·cos α) are perpendicular to the strut direction (-cos α,
            // sin α), since their dot product is zero. With Alpha 0, the bar runs from (-80, 20)
            // to (-80, -20).
            var xx1 = l + _height * Math.Sin(Item.Alpha.ToRadians());
            var yy1 = h + _height * Math.Cos(Item.Alpha.ToRadians());

            var xx2 = l - _height * Math.Sin(Item.Alpha.ToRadians());
            var yy2 = h - _height * Math.Cos(Item.Alpha.ToRadians());

            var posRect = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + xx1.ToStrInvariant() + "," + yy1.ToStrInvariant() + " L " + xx2.ToStrInvariant() + "," + yy2.ToStrInvariant()),
                Thickness = 2,
                ThicknessOnSelection = 4,
                Color = DrawingUtils.AnchorColor
            };
            _shapes.Add(posRect);

            if (_scenario.DrawingOption.DrawAnchorZHeadWall)
                DrawTextZ();

            // With Alpha 0 there is no angle to mark, so no arc or angle label is drawn.
            if (_scenario.DrawingOption.DrawAnchorAlpha && Item.Alpha != 0)
                DrawTextAlpha();

            // The Z and α tooltips are added whether or not the labels are drawn.
            var conversionItemZ = _conversionProvider.Get(DataValueType.Z) as C.ConversionItem<UnitsNet.Length>; // this converter converts in meter
            var textZ = conversionItemZ.FromString(conversionItemZ.ToSystem(Item.Z), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            _toolTip.AddValue("Z", textZ, UnitHandler.Instance.UnitMOrFt);

            var conversionItemAlpha = _conversionProvider.Get(DataValueType.StrutAlpha) as C.ConversionItem<double>;
            var textAlpha = conversionItemAlpha.FromString(conversionItemAlpha.ToSystem(Item.Alpha), _unitSystem);
            _toolTip.AddValue("α", textAlpha, "°");

            PrepareControl();
        }

        private void DrawTextAlpha()
        {
            var textAlphaPath = new ReactivePath();

            var textAlphaControl = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var conversionItem = _conversionProvider.Get(DataValueType.NglBeta) as C.ConversionItem<double>;
            var alpha = conversionItem.FromString(conversionItem.ToSystem(Item.Alpha), _unitSystem);
            textAlphaControl.Text = alpha + "°";
            var availableSize = new Size(100, 200);

            // Important: Call measure directly before availableSize with actual text
            textAlphaControl.Measure(availableSize);

            // The arc starts 20 left of the wall point, and its sweep flag depends on the sign of
            // Alpha, the same way the ground level's beta arc does.
            var x = -20D;
            var y = -Utils.RotateY(0, -Item.Alpha, _height);
            var z = -Utils.RotateX(0, -Item.Alpha, _height);

            if (Item.Alpha > 0)
            {
                var polyline = "M " + x.ToStrInvariant() + ",0 A 30 30 30 0 0 " + y.ToStrInvariant() + ", " + z.ToStrInvariant();
                textAlphaControl.X = X + y - textAlphaControl.DesiredSize.Width - 5;
                textAlphaControl.Y = Y + z - textAlphaControl.DesiredSize.Height + 3;
                textAlphaPath.Geometry = Geometry.Parse(polyline);
            }
            else
            {
                var polyline = "M " + x.ToStrInvariant() + ",0 A 30 30 30 0 1 " + y.ToStrInvariant() + ", " + z.ToStrInvariant();
                textAlphaControl.X = X + y - textAlphaControl.DesiredSize.Width - 7;
                textAlphaControl.Y = Y + z - textAlphaControl.DesiredSize.Height + 12;
                textAlphaPath.Geometry = Geometry.Parse(polyline);
            }

            textAlphaPath.ThicknessOnSelection = 2;
            _shapes.Add(textAlphaPath);
            _texts.Add(textAlphaControl);
        }

        private void DrawTextZ()
        {
            // Y - GetPositionFromZ(Item.Z) is 0, so the label sits 5 right of and 10 above the
            // strut's point on the wall.
            var location = new Point(5, Y - GetPositionFromZ(Item.Z) - 10);

            DrawTextZ(location, Item.Z, false);
        }

        #endregion Draw
    }
}
