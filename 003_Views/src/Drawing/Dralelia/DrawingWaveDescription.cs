/*
 * Builds the head wall's wave pressure outline once, when the object is made, and stores its path
 * and labels in the base class lists. The points run from the zero-pressure level through P1, P2
 * and P3. Points with non-finite values are dropped, and the outline is closed back to the axis.
 * For each point that remains, its level and pressure go into the tooltip, and text labels are
 * added where the drawing options ask for them. PrepareControl is then called on the filled lists.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Providers.Conversion;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Shared;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Draws the wave pressure diagram of the head wall: the pressure is zero at the front null
    /// pressure level and takes P1, P2 and P3 at their levels, scaled by LoadsHydraulicRatio like
    /// the hydraulic pressures. Levels or pressures that are infinite are left out.
    /// </summary>
    public class DrawingWaveDescription : DrawingObject<IWaveDescription>
    {
        public DrawingWaveDescription(IDraleliaScenario scenario, IWaveDescription item,
            double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, scenario.HeadWall, item, WallDisplayType.HeadWall, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            // Drawing runs in the constructor, so the shapes and labels are ready once the object
            // exists.
            Draw();
        }

        protected override double _z => Item.FrontNullPresureLevel;

        /// <summary>
        /// Points are placed at their absolute canvas height, as the hydraulic pressures are.
        /// </summary>
        public override double Y => 0;

        protected override string Name => LanguageProvider.Get("WaveLoads");

        protected override void Draw()
        {
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            // Hidden or inactive wave loads leave both lists empty, so nothing appears.
            if (!_scenario.DrawingOption.DrawWaveLoads || !_scenario.HeadWall.WaveLoads.IsActive)
                return;

            // (pressure, level, label) from the top of the diagram down.
            var points = new List<(double P, double Z, string Name, bool DrawP, bool DrawZ)>
            {
                (0.0, Item.FrontNullPresureLevel, "0", false, _scenario.DrawingOption.DrawWaveLoadsFrontNullPressureLevel),
                (Item.P1, Item.P1Level, "1", _scenario.DrawingOption.DrawWaveLoadsP1, _scenario.DrawingOption.DrawWaveLoadsP1Level),
                (Item.P2, Item.P2Level, "2", _scenario.DrawingOption.DrawWaveLoadsP2, _scenario.DrawingOption.DrawWaveLoadsP2Level),
                (Item.P3, Item.P3Level, "3", _scenario.DrawingOption.DrawWaveLoadsP3, _scenario.DrawingOption.DrawWaveLoadsP3Level)
            };
            // Dropping a non-finite point keeps the remaining points in their order.
            points.RemoveAll(p => double.IsInfinity(p.P) || double.IsNaN(p.P) || double.IsInfinity(p.Z) || double.IsNaN(p.Z));
            // An outline needs at least two points; with only the zero point left there is nothing
            // to draw.
            if (points.Count < 2)
                return;

            var lengthConversion = _conversionProvider.Get(DataValueType.Z) as ConversionItem<Length>;
            var pressureConversion = _conversionProvider.Get(DataValueType.Pressure) as ConversionItem<double>;

            // The path starts on the axis, x 0, at the first point's level.
            var geometry = "M 0," + GetPositionFromZ(points[0].Z).ToStrInvariant();
            foreach (var point in points)
            {
                // Offsets are measured from the position of zero pressure; a pressure of 20 with a
                // ratio of 2 is drawn as far out as 10 would be with a ratio of 1.
                double x = GetPositionFromX(point.P / _scenario.DrawingOption.LoadsHydraulicRatio) - GetPositionFromX(0);
                double y = GetPositionFromZ(point.Z);
                geometry += " L " + x.ToStrInvariant() + "," + y.ToStrInvariant();

                // Level and pressure are turned into the chosen unit system for the tooltip and
                // labels; the level also follows the scenario's elevation definition.
                var z = lengthConversion.FromString(lengthConversion.ToSystem(point.Z), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
                _toolTip.AddValue("Z", point.Name, z, UnitHandler.Instance.UnitMOrFt);
                var p = pressureConversion.FromString(pressureConversion.ToSystem(point.P), _unitSystem);
                // Point 0 has zero pressure by construction, so only its level goes in the
                // tooltip.
                if (point.Name != "0")
                    _toolTip.AddValue("P", point.Name, p, UnitHandler.Instance.UnitKNOrLbfPerLength2);

                if (point.DrawZ)
                    DrawTextZ(new Point(-10, y), point.Z, true, DrawingUtils.WaveLoadsColor);
                if (point.DrawP)
                {
                    var text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement) { Foreground = DrawingUtils.WaveLoadsColor, Text = p };
                    text.Measure(new Size(100, 200));
                    // The label sits 4 to the right of the point and is centred on it, using the
                    // height measured just before.
                    text.X = X + x + 4;
                    text.Y = y - text.DesiredSize.Height / 2;
                    _texts.Add(text);
                }
            }
            // Goes back to the axis at the last point's level, and Z closes the figure to the
            // start.
            geometry += " L 0," + GetPositionFromZ(points[points.Count - 1].Z).ToStrInvariant() + " Z";

            var diagram = new ReactivePath
            {
                Geometry = Geometry.Parse(geometry),
                Thickness = 1,
                ThicknessOnSelection = 2,
                Color = DrawingUtils.WaveLoadsColor
            };
            // A transparent fill, unlike no fill, lets the inside of the diagram take mouse hits.
            diagram.Shape.Fill = Brushes.Transparent;
            _shapes.Add(diagram);

            PrepareControl();
        }
    }
}
