/*
 * Draws the seismic coefficients kh and kv as a cross of arrows near the top-right corner of the
 * drawing, not tied to any wall. Draw returns early unless the drawing option is on, the scenario
 * runs a seismic calculation and the item validates. Each axis with a non-zero coefficient then
 * gets two opposite arrows marked plus and minus, plus an optional numeric label. The tooltip
 * lists both values before PrepareControl. The arrows for the larger coefficient take the full
 * length and the other pair is scaled against them, so the two lengths show the kh to kv ratio.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Business.Dralelia.Interface;
using Business.Dralelia;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using ViewModels.Shared;
using Providers.Conversion;

namespace Views.Drawing.Dralelia
{
    public class DrawingSeismicConditions : DrawingObject<ISeismicConditions>
    {
        /// <summary>
        /// Arrow length in drawing units for whichever of |Kh| and |Kv| is larger.
        /// </summary>
        private double _maximumArrowSize = 25;
        /// <summary>
        /// Arrowhead length along the arrow. It is also the shortest arrow allowed, so a head
        /// always fits.
        /// </summary>
        private double _arrowHeight = 4;
        /// <summary>
        /// Half-width of each arrowhead triangle.
        /// </summary>
        private double _arrowSize = 2;
        /// <summary>
        /// Length of the plus and minus strokes; each sign is centred _signSize + 2 past its arrow
        /// tip.
        /// </summary>
        private double _signSize = 6;

        /// <summary>
        /// Passes no wall and WallDisplayType.Both because the symbol belongs to the scenario
        /// rather than a wall; _z is 0 for the same reason.
        /// </summary>
        public DrawingSeismicConditions(IDraleliaScenario scenario, ISeismicConditions item, 
            double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
            : base(scenario, null, item, WallDisplayType.Both, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
        }

        protected override double _z
        {
            get 
            {
                return 0;
            }
        }

        public override double X
        {
            get
            {
                // Fixed offset inward from the right edge: if GetPositionFromX(_xMax) is 600, X is
                // 550.
                return GetPositionFromX(_xMax) - 50;
            }
        }

        public override double Y
        {
            get
            {
                return GetPositionFromZ(_zMax) + 40;
            }
        }

        protected override string Name
        {
            get
            {
                return LanguageProvider.Get("SeismicConditions");
            }
        }

        /// <summary>
        /// The axis with the larger magnitude gets _maximumArrowSize; otherwise this length is
        /// |Kh|/|Kv| times it, floored at _arrowHeight. For example, Kh = 0.1 and Kv = 0.2 give
        /// 12.5, while Kh = 0.01 and Kv = 0.2 give 1.25, which is raised to 4. Equal magnitudes
        /// fall to the ratio branch and give 25. It is read only when Kh is non-zero, and then a
        /// zero Kv makes the first branch true.
        /// </summary>
        private double _horizontalSize
        {
            get
            {
                if (Math.Abs(Item.Kh) > Math.Abs(Item.Kv))
                    return _maximumArrowSize;
                else
                    return Math.Max(_arrowHeight, Math.Abs(Item.Kh) / Math.Abs(Item.Kv) * _maximumArrowSize);
            }
        }

        /// <summary>
        /// Mirror of _horizontalSize for the vertical pair; it is read only when Kv is non-zero.
        /// </summary>
        private double _verticalSize
        {
            get
            {
                if (Math.Abs(Item.Kv) > Math.Abs(Item.Kh))
                    return _maximumArrowSize;
                else
                    return Math.Max(_arrowHeight, Math.Abs(Item.Kv) / Math.Abs(Item.Kh) * _maximumArrowSize);
            }
        }

        protected override void Draw()
        {
            // Lists are recreated on every call, so a redraw or an early return leaves no stale
            // shapes.
            _shapes = new List<ReactivePath>();
            _texts = new List<PositionableTextBlock>();

            if (!_scenario.DrawingOption.DrawSeimsmicConditions)
                return;
            if (!_scenario.SeismicCalculation)
                return;

            if (!new SeismicConditionsValidatable(Item, _scenario, _provider).InternalValidated()) return;

            // Each arrow method returns on its own zero coefficient, so with kh = 0 only the
            // vertical pair appears.
            DrawHorizontalArrows();
            DrawVerticalArrows();

            var khConversionItem = _conversionProvider.Get(DataValueType.SeismicKh) as ConversionItem<double>;
            string strKh = khConversionItem.FromString(khConversionItem.ToSystem(Item.Kh), _unitSystem);
            // The coefficients pass through their conversion items for the tooltip and go into the
            // four-argument AddValue with empty strings in the other two places.
            _toolTip.AddValue("kh", "", strKh, "");

            var kvConversionItem = _conversionProvider.Get(DataValueType.SeismicKv) as ConversionItem<double>;
            string strKv = kvConversionItem.FromString(kvConversionItem.ToSystem(Item.Kv), _unitSystem);
            _toolTip.AddValue("kv", "", strKv, "");

            PrepareControl();

        }

        /// <summary>
        /// Draws a right-pointing arrow marked minus and a left-pointing arrow marked plus, both
        /// starting at 0,0. Each is a line plus a closed triangle with its tip at ±_horizontalSize,
        /// its base _arrowHeight back and a half-width of _arrowSize. With size 25 the right head
        /// spans x 21 to 25 and y -2 to 2.
        /// </summary>
        private void DrawHorizontalArrows()
        {
            if (Item.Kh == 0)
                return;

            var lineShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0,0 L " + _horizontalSize.ToStrInvariant() + ",0"),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(lineShape);

            var pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + _horizontalSize.ToStrInvariant() + ",0 " +
                    (_horizontalSize - _arrowHeight).ToStrInvariant() + "," + _arrowSize.ToStrInvariant() + " " +
                    (_horizontalSize - _arrowHeight).ToStrInvariant() + "," + (-_arrowSize).ToStrInvariant() + " Z"),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(pathShape);
            // The sign's centre sits 8 past the tip and its ring has radius 5, so the ring stays 3
            // units clear of the head.
            DrawMinus(_horizontalSize + _signSize + 2, 0);

            lineShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0,0 L " + (-_horizontalSize).ToStrInvariant() + ",0"),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(lineShape);

            pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + (-_horizontalSize).ToStrInvariant() + ",0 " +
                    (-_horizontalSize + _arrowHeight).ToStrInvariant() + "," + _arrowSize.ToStrInvariant() + " " +
                    (-_horizontalSize + _arrowHeight).ToStrInvariant() + "," + (-_arrowSize).ToStrInvariant() + " Z"),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(pathShape);
            DrawPlus(-_horizontalSize - _signSize - 2, 0);

            // The kh text is added after the arrows, and only when that option is set.
            if (_scenario.DrawingOption.DrawSeimsmicConditionsKh)
                DrawKh();
        }

        /// <summary>
        /// Same layout on the vertical axis: the arrow toward negative y, which is upward on a WPF
        /// canvas, carries the plus sign and the downward one the minus sign.
        /// </summary>
        private void DrawVerticalArrows()
        {
            if (Item.Kv == 0)
                return;

            var lineShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0,0 L 0," + (-_verticalSize).ToStrInvariant()),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(lineShape);

            var pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0," + (-_verticalSize).ToStrInvariant() + " " +
                    _arrowSize.ToStrInvariant() + "," + (-_verticalSize + _arrowHeight).ToStrInvariant() + " " +
                    (-_arrowSize).ToStrInvariant() + "," + (-_verticalSize + _arrowHeight).ToStrInvariant() + " Z"),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(pathShape);
            DrawPlus(0, -_verticalSize - _signSize - 2);

            lineShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0,0 L 0," + _verticalSize.ToStrInvariant()),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(lineShape);

            pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M 0," + _verticalSize.ToStrInvariant() + " " + _arrowSize.ToStrInvariant() + "," +
                    (_verticalSize - _arrowHeight).ToStrInvariant() + " " + (-_arrowSize).ToStrInvariant() + "," +
                    (_verticalSize - _arrowHeight).ToStrInvariant() + " Z"),
                Thickness = 2,
                ThicknessOnSelection = 4
            };
            _shapes.Add(pathShape);
            DrawMinus(0, _verticalSize + _signSize + 2);

            if (_scenario.DrawingOption.DrawSeimsmicConditionsKv)
                DrawKv();
        }

        /// <summary>
        /// Draws a plus of width _signSize centred at (x, z) inside a ring. The ring is two arcs
        /// between points 5 units either side of the centre, one with sweep flag 1 and one with 0,
        /// so together they close a full circle. The 1,1 radius is too small for points 10 apart,
        /// so WPF enlarges it to the smallest radius that fits, which is 5.
        /// </summary>
        private void DrawPlus(double x, double z)
        {
            var pathVShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + x.ToStrInvariant() + "," + (z + _signSize / 2).ToStrInvariant() + " L " +
                    x.ToStrInvariant() + "," + (z - _signSize / 2).ToStrInvariant()),
                Thickness = 1,
                ThicknessOnSelection = 2
            };
            _shapes.Add(pathVShape);
            var pathHShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + (x + _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant() + " L " +
                   (x - _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant()),
                Thickness = 1,
                ThicknessOnSelection = 2
            };
            _shapes.Add(pathHShape);
            var pathCircle = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + (x + 2 + _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant() +
                    " A 1,1 0 1 1 " + (x - _signSize / 2 - 2).ToStrInvariant() + "," + z.ToStrInvariant() +
                    " M " + (x + 2 + _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant() +
                    " A 1,1 0 1 0 " + (x - _signSize / 2 - 2).ToStrInvariant() + "," + z.ToStrInvariant()),
                Thickness = 1,
                ThicknessOnSelection = 2
            };
            // A Transparent brush, unlike no fill, makes the ring's inside take part in WPF hit
            // testing.
            pathCircle.Shape.Fill = Brushes.Transparent;
            _shapes.Add(pathCircle);
        }

        /// <summary>
        /// Same ring as DrawPlus, drawn around a single horizontal stroke.
        /// </summary>
        private void DrawMinus(double x, double z)
        {
            var pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + (x + _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant() + " L " +
                   (x - _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant()),
                Thickness = 1,
                ThicknessOnSelection = 2
            };
            _shapes.Add(pathShape);
            pathShape = new ReactivePath
            {
                Geometry = Geometry.Parse("M " + (x + 2 + _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant() +
                    " A 1,1 0 1 1 " + (x - _signSize / 2 - 2).ToStrInvariant() + "," + z.ToStrInvariant() +
                    " M " + (x + 2 + _signSize / 2).ToStrInvariant() + "," + z.ToStrInvariant() +
                    " A 1,1 0 1 0 " + (x - _signSize / 2 - 2).ToStrInvariant() + "," + z.ToStrInvariant()),
                Thickness = 1,
                ThicknessOnSelection = 2
            };
            pathShape.Shape.Fill = Brushes.Transparent;
            _shapes.Add(pathShape);
        }

        /// <summary>
        /// Writes kh to two decimals in the current culture from the raw Item value, not through
        /// the tooltip's conversion item. The label goes 5 units below the axis, beside the arrow
        /// whose sign matches it. A negative kh sits by the right arrow, marked minus; a positive
        /// one sits by the left arrow, marked plus.
        /// </summary>
        private void DrawKh()
        {
            var textBlock = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            textBlock.Text = Item.Kh.ToString("F2");
            var size = new Size(100, 200);
            // Measuring fills DesiredSize so the label can be shifted by a quarter or three
            // quarters of its width.
            textBlock.Measure(size);
            if (Item.Kh < 0)
            {
                textBlock.X = X + _horizontalSize - textBlock.DesiredSize.Width / 4;
                
            }
            else
            {
                textBlock.X = X - _horizontalSize - textBlock.DesiredSize.Width * 3 / 4;
            }
            textBlock.Y = Y + 5;
            _texts.Add(textBlock);
        }

        /// <summary>
        /// Writes kv to two decimals. A positive kv goes above the upper, plus-marked arrow, moved
        /// up by the text height. A negative kv goes just below the lower one. Either way the text
        /// starts a quarter of its width right of the vertical axis.
        /// </summary>
        private void DrawKv()
        {
            var textBlock = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            textBlock.Text = Item.Kv.ToString("F2");
            var size = new Size(100, 200);
            textBlock.Measure(size);
            if (Item.Kv > 0)
            {
                textBlock.Y = Y - _verticalSize - textBlock.DesiredSize.Height;
            }
            else
            {
                textBlock.Y = Y + _verticalSize;
            }
            textBlock.X = X + textBlock.DesiredSize.Width / 4;
            _texts.Add(textBlock);
        }
    }
}
