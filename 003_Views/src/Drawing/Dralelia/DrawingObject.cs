/*
 * Abstract base for drawing one wall item on a WPF canvas. It maps model coordinates (x, z) to
 * canvas pixels, lets a subclass build its paths and labels in Draw, and styles them so that
 * hovering any part highlights every part of the same object. Shapes and Texts treat a null list
 * as "not drawn yet" and call Draw on first access, so Draw must assign both lists before it calls
 * DrawTextZ or DrawDistanceOnX, which append to them. Subclasses call PrepareControl after drawing
 * to attach the styles, tooltips and hover triggers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using CommonServiceLocator;
using Common.Enums;
using Common.Extensions;
using Common.Utils;
using Providers.Conversion;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using UnitsNet.Units;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Generic over the model item it draws, exposed through Item; subclasses supply Name, _z, Y
    /// and Draw.
    /// </summary>
    public abstract class DrawingObject<T> : IDrawingObject<T> where T : class
    {
        protected IWall _wall;
        protected WallDisplayType _wallType;
        protected bool _drawAllWalls;
        protected UnitSystem _unitSystem;
        protected IDraleliaScenario _scenario;
        protected Canvas _container;
        /// <summary>
        /// Model bounds of the drawn area; with the container size they define the model-to-pixel
        /// mapping in GetPositionFromZ and GetPositionFromX.
        /// </summary>
        protected double _zMin;
        protected double _zMax;
        protected double _xMin;
        protected double _xMax;
        /// <summary>
        /// Stays null until Draw assigns it, which is how Shapes and Texts decide whether to draw.
        /// </summary>
        protected List<ReactivePath> _shapes;
        protected List<PositionableTextBlock> _texts;
        protected DrawingToolTip _toolTip;

        /// <summary>
        /// Both providers are resolved from the service locator on every access rather than cached.
        /// </summary>
        protected ISheetPileProvider _provider => ServiceLocator.Current.GetInstance<ISheetPileProvider>();
        protected IConversionProvider _conversionProvider => ServiceLocator.Current.GetInstance<IConversionProvider>();
        
        /// <summary>
        /// Read by the base constructor to build the tooltip, so implementations must not rely on
        /// fields that the subclass constructor sets.
        /// </summary>
        protected abstract string Name { get; }
        /// <summary>
        /// Elevation of the drawn item; X compares it with the sheet pile top to decide whether to
        /// shift for inclination.
        /// </summary>
        protected abstract double _z { get; }
        protected abstract void Draw();
        public T Item { get; }
        /// <summary>
        /// Drawing is lazy: the first read triggers Draw, and later reads return the same list.
        /// </summary>
        public List<ReactivePath> Shapes {
            get {
                if (_shapes == null) Draw();
                return _shapes;
            }
        }

        public List<PositionableTextBlock> Texts {
            get {
                if (_texts == null) Draw();
                return _texts;
            }
        }

        /// <summary>
        /// Returns 5 with the sign of Lambda, or 0 when Lambda is zero; X passes this value to the
        /// rotation helper.
        /// </summary>
        protected double _sheetPileAngle {
            get {
                if (_wall.Geometry.Lambda == 0)
                {
                    return 0.0;
                }
                else
                {
                    return _wall.Geometry.Lambda < 0.0 ? -5 : 5;
                }
            }
        }

        /// <summary>
        /// Base horizontal pixel position of the object. An anchor wall drawn alongside a head wall
        /// is placed at DistanceBetweenWalls; every other case is placed at model x = 0.
        /// </summary>
        public virtual double X {
            get {
                double xPosition = 0.0;
                if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall && _wallType == WallDisplayType.AnchorWall && _drawAllWalls)
                {
                    xPosition = GetPositionFromX(_scenario.DistanceBetweenWalls);
                }
                else
                {
                    xPosition = GetPositionFromX(0.0);
                }

                // No shift when the wall is vertical (Lambda 0) or when the item lies above the
                // sheet pile top.
                if (_wall.Geometry.Lambda == 0 || _wall.Geometry.ZTopSheetPile < _z) return xPosition;
                // Vertical pixel distance between the pile top and the item, taken as an absolute
                // value so the axis direction does not matter; it acts as the lever length for the
                // rotation.
                var sheetPileDistanceToBase = Math.Abs(GetPositionFromZ(_wall.Geometry.ZTopSheetPile) - GetPositionFromZ(_z));
                xPosition = Utils.RotateX(xPosition, _sheetPileAngle, sheetPileDistanceToBase);
                return xPosition;
            }
        }
        public abstract double Y { get; }        

        /// <summary>
        /// Only stores its inputs and creates the tooltip; drawing happens later through Shapes,
        /// Texts or Draw.
        /// </summary>
        public DrawingObject(IDraleliaScenario scenario, IWall wall, T item, WallDisplayType wallType, double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls)
        {
            _scenario = scenario;
            _wallType = wallType;
            _wall = wall;
            Item = item;
            _container = container;
            _unitSystem = unitSystem;
            _zMin = zMin;
            _zMax = zMax;
            _xMin = xMin;
            _xMax = xMax;
            _drawAllWalls = drawAllWalls;
            _toolTip = new DrawingToolTip(Name);
        }

        /// <summary>
        /// Reading Shapes or Texts here forces Draw if it has not run yet; every shape and text
        /// block then receives its style.
        /// </summary>
        protected void PrepareControl()
        {            
            foreach (var shape in Shapes)
            {
                SetPathStyle(shape);
            }
            foreach (var tb in Texts)
            {
                SetTextBlockStyle(tb);
            }
        }

        /// <summary>
        /// The new style gets a bold-on-hover trigger for the text itself plus one data trigger for
        /// every shape and every other text block, so hovering any part of this object bolds this
        /// label. With 3 shapes and 2 texts, each text ends up with 1 + 3 + 1 triggers.
        /// </summary>
        private void SetTextBlockStyle(PositionableTextBlock tb)
        {
            var triggerOnMouseOver = GetTextBlockTriggerOnMouseOver(tb);
            var newTbStyle = GetTextBlockStyle(tb);
            newTbStyle.Triggers.Add(triggerOnMouseOver);
            foreach (var shape in Shapes)
            {
                var onOtherShapeMouseOver = GetTextBlockDataTriggerOnOtherComponentMouseOver(shape.Shape, tb);
                newTbStyle.Triggers.Add(onOtherShapeMouseOver);
            }
            foreach (var otherTb in Texts)
            {
                // Skipped by reference, because the plain Trigger above already covers the text's
                // own hover.
                if (otherTb != tb)
                {
                    var onOtherShapeMouseOver = GetTextBlockDataTriggerOnOtherComponentMouseOver(otherTb, tb);
                    newTbStyle.Triggers.Add(onOtherShapeMouseOver);
                }
            }
            tb.Style = newTbStyle;
            // Tooltip opens after 500 ms, and the very long show duration keeps it open while the
            // pointer stays.
            ToolTipService.SetInitialShowDelay(tb, 500);
            ToolTipService.SetShowDuration(tb, 1000000000);
        }

        /// <summary>
        /// Mirrors SetTextBlockStyle for paths: its own hover trigger, plus data triggers on every
        /// other shape and every text, so the whole object highlights together.
        /// </summary>
        private void SetPathStyle(ReactivePath shape)
        {
            var triggerOnMouseOver = GetPathTriggerOnMouseOver(shape);
            var newShapeStyle = GetPathStyle(shape);
            newShapeStyle.Triggers.Add(triggerOnMouseOver);
            foreach (var otherShape in Shapes)
            {
                if (otherShape != shape)
                {
                    var onOtherShapeMouseOver = GetPathDataTriggerOnOtherComponentMouseOver(otherShape.Shape, shape);
                    newShapeStyle.Triggers.Add(onOtherShapeMouseOver);
                }
            }
            foreach (var tb in Texts)
            {
                var onOtherShapeMouseOver = GetPathDataTriggerOnOtherComponentMouseOver(tb, shape);
                newShapeStyle.Triggers.Add(onOtherShapeMouseOver);
            }
            shape.Shape.Style = newShapeStyle;
            ToolTipService.SetInitialShowDelay(shape.Shape, 500);
            ToolTipService.SetShowDuration(shape.Shape, 1000000000);
        }

        /// <summary>
        /// The values are set through style setters, based on the shape's current style, rather
        /// than as local values, because WPF local values take precedence over style triggers and
        /// would block the hover changes.
        /// </summary>
        private Style GetPathStyle(ReactivePath shape)
        {
            return new Style(typeof(Path), shape.Shape.Style)
            {
                Setters = {
                    new Setter {Property = Shape.StrokeThicknessProperty, Value = shape.Thickness },
                    new Setter {Property = Shape.FillProperty, Value = shape.Color},
                    new Setter {Property = Path.DataProperty, Value = shape.Geometry},
                    new Setter {Property = Shape.StrokeProperty, Value = shape.Color},
                    new Setter {Property = FrameworkElement.ToolTipProperty, Value = _toolTip.CommonToolTip},
                }
            };
        }

        /// <summary>
        /// On hover, swaps thickness, geometry and colour to the selection variants; fill and
        /// stroke share one colour in both states.
        /// </summary>
        private Trigger GetPathTriggerOnMouseOver(ReactivePath shape)
        {
            var onMouseOverSetter1 = new Setter { Property = Shape.StrokeThicknessProperty, Value = shape.ThicknessOnSelection };
            var onMouseOverSetter2 = new Setter { Property = Path.DataProperty, Value = shape.GeometryOnSelection };
            var onMouseOverSetter3 = new Setter { Property = Shape.StrokeProperty, Value = shape.ColorOnSelection };
            var onMouseOverSetter4 = new Setter { Property = Shape.FillProperty, Value = shape.ColorOnSelection };
            return new Trigger { Property = UIElement.IsMouseOverProperty, Value = true, Setters = { onMouseOverSetter1, onMouseOverSetter2, onMouseOverSetter3, onMouseOverSetter4 } };
        }

        /// <summary>
        /// Font size is DrawingFontSize scaled by FontEnlargement read as a percentage, so 150
        /// gives 1.5 times the base size; NaN, zero or negative values keep the base size.
        /// </summary>
        private Style GetTextBlockStyle(TextBlock tb)
        {
            return new Style(typeof(TextBlock), tb.Style)
            {
                Setters = {
                    new Setter {Property = FrameworkElement.ToolTipProperty, Value = _toolTip.CommonToolTip},
                    new Setter {Property = TextBlock.FontSizeProperty, Value = !Double.IsNaN(_scenario.DrawingOption.FontEnlargement) && _scenario.DrawingOption.FontEnlargement > 0 ? DrawingUtils.DrawingFontSize * _scenario.DrawingOption.FontEnlargement / 100.0 : DrawingUtils.DrawingFontSize},
                    new Setter {Property = TextBlock.FontFamilyProperty, Value =  new FontFamily("Arial")},
                }
            };
        }

        private Trigger GetTextBlockTriggerOnMouseOver(PositionableTextBlock tb)
        {
            var onMouseOverSetter = new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Bold };
            return new Trigger { Property = UIElement.IsMouseOverProperty, Value = true, Setters = { onMouseOverSetter } };
        }

        /// <summary>
        /// Binds to the other element's IsMouseOver so this path takes its selection look whenever
        /// that element is hovered.
        /// </summary>
        private DataTrigger GetPathDataTriggerOnOtherComponentMouseOver(FrameworkElement element, ReactivePath pathToApply)
        {
            var onMouseOverSetter1 = new Setter { Property = Shape.StrokeThicknessProperty, Value = pathToApply.ThicknessOnSelection };
            var onMouseOverSetter2 = new Setter { Property = Path.DataProperty, Value = pathToApply.GeometryOnSelection };
            var onMouseOverSetter3 = new Setter { Property = Shape.StrokeProperty, Value = pathToApply.ColorOnSelection };
            var onMouseOverSetter4 = new Setter { Property = Shape.FillProperty, Value = pathToApply.ColorOnSelection };
            return new DataTrigger { Binding = new Binding { Path = new PropertyPath("IsMouseOver"), Source = element }, Value = true, Setters = { onMouseOverSetter1, onMouseOverSetter2, onMouseOverSetter3, onMouseOverSetter4 } };
        }

        /// <summary>
        /// Binds to the other element's IsMouseOver and bolds the text the returned trigger is
        /// attached to.
        /// </summary>
        private DataTrigger GetTextBlockDataTriggerOnOtherComponentMouseOver(FrameworkElement element, PositionableTextBlock tbToApply)
        {
            var onMouseOverSetter = new Setter { Property = TextBlock.FontWeightProperty, Value = FontWeights.Bold };
            return new DataTrigger { Binding = new Binding { Path = new PropertyPath("IsMouseOver"), Source = element }, Value = true, Setters = { onMouseOverSetter } };
        }

        /// <summary>
        /// The z bounds are passed as (_zMax, _zMin), the reverse of the (_xMin, _xMax) order used
        /// for x, so the vertical axis is flipped relative to the horizontal one.
        /// </summary>
        protected double GetPositionFromZ(double z)
        {
            return Utils.LinearInterpolation(0, _container.Height, _zMax, _zMin, z);
        }
        protected double GetPositionFromX(double x)
        {
            return Utils.LinearInterpolation(0, _container.Width, _xMin, _xMax, x);
        }

        /// <summary>
        /// Draws an elevation marker: a downward triangle with an underline at pos, plus a label
        /// with the converted value. For pos (10,20) the triangle has vertices (10,20), (18,20) and
        /// (14,28), and the underline runs from (9,29) to (19,29).
        /// </summary>
        protected void DrawTextZ(Point pos, double value, bool isLeft = true, Brush color = null, string addedText = null)
        {
            var type = new ReactivePath();

            if (color == null) color = Brushes.Black;
            var geometryStr = "M " + pos.X.ToStrInvariant() + "," + pos.Y.ToStrInvariant() +
                              " L " + (pos.X + 8).ToStrInvariant() + "," + pos.Y.ToStrInvariant() +
                              " " + (pos.X + 4).ToStrInvariant() + "," + (pos.Y + 8).ToStrInvariant() +
                              " Z M " + (pos.X - 1).ToStrInvariant() + "," + (pos.Y + 9).ToStrInvariant() +
                              " L " + (pos.X + 9).ToStrInvariant() + "," + (pos.Y + 9).ToStrInvariant();
            type.Geometry = Geometry.Parse(geometryStr);
            // Selection geometry is the same marker grown by one pixel on every side, so hovering
            // enlarges it.
            var geometryStr2 = "M " + (pos.X - 1).ToStrInvariant() + "," + (pos.Y - 1).ToStrInvariant() +
                               " L " + (pos.X + 9).ToStrInvariant() + "," + (pos.Y - 1).ToStrInvariant() +
                               " " + (pos.X + 4).ToStrInvariant() + "," + (pos.Y + 9).ToStrInvariant() +
                               " Z M " + (pos.X - 2).ToStrInvariant() + "," + (pos.Y + 10).ToStrInvariant() +
                               " L " + (pos.X + 10).ToStrInvariant() + "," + (pos.Y + 10).ToStrInvariant();
            type.GeometryOnSelection = Geometry.Parse(geometryStr2);

            type.Color = color;
            // Needs _shapes already created, so this must run inside or after Draw.
            _shapes.Add(type);
            var text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            text.Foreground = color;
            var conversionItem = _conversionProvider.Get(DataValueType.Z) as ConversionItem<Length>;
            // The value is converted to the system unit, formatted for the chosen unit system,
            // then rendered as a depth according to the scenario's elevation definition.
            var val = conversionItem.FromString(conversionItem.ToSystem(value), _unitSystem).ToStrDepth(_scenario.ElevationDefinition);
            if (addedText != null) val += addedText;
            text.Text = val;
            // Measuring against a bounded size fills DesiredSize, which positions the label
            // relative to the marker.
            var size = new Size(100, 200);
            text.Measure(size);
            // Text positions include the object's X and Y offsets, while the path geometry uses
            // pos directly. The bottom of the label aligns with the marker top.
            text.Y = Y + pos.Y - text.DesiredSize.Height;
            if (isLeft)
            {
                // Left labels end at pos.X; right labels start 6 px to the right of it.
                text.X = X + pos.X - text.DesiredSize.Width;
            }
            else
            {
                text.X = X + pos.X + 6;
            }
            _texts.Add(text);
        }

        /// <summary>
        /// Draws a horizontal dimension from start to value: two 6 px ticks joined by a line, plus
        /// a label with the length. For height 50 below the line (factor 1), the ticks span y 57 to
        /// 63 and the line sits at 60; above it (factor -1), the ticks span 43 to 37 and the line
        /// sits at 40.
        /// </summary>
        protected void DrawDistanceOnX(double height, double start, double value, bool isBottom, bool isLeft)
        {
            var factor = isBottom ? 1 : -1;
            // Pixel offsets are measured from the pixel of model x = 0, leftwards when isLeft and
            // rightwards otherwise, inset by 2 px toward the origin.
            var valInPosition = isLeft ? GetPositionFromX(0) - GetPositionFromX(value) + 2 : GetPositionFromX(value) - GetPositionFromX(0) - 2;
            var startInPosition = isLeft ? GetPositionFromX(0) - GetPositionFromX(start) + 2 : GetPositionFromX(start) - GetPositionFromX(0) - 2;
            var geometryStr = $"M {startInPosition.ToStrInvariant()},{(height + 7.0 * factor).ToStrInvariant()} L {startInPosition.ToStrInvariant()},{(height + 13.0 * factor).ToStrInvariant()}";
            var type = new ReactivePath { ThicknessOnSelection = 2, Geometry = Geometry.Parse(geometryStr) };
            _shapes.Add(type);
            var geometryStr2 = $"M {startInPosition.ToStrInvariant()},{(height + 10.0 * factor).ToStrInvariant()} L {valInPosition.ToStrInvariant()},{(height + 10.0 * factor).ToStrInvariant()}";
            var type2 = new ReactivePath { ThicknessOnSelection = 2, Geometry = Geometry.Parse(geometryStr2) };
            _shapes.Add(type2);
            var geometryStr3 = $"M {valInPosition.ToStrInvariant()},{(height + 7.0 * factor).ToStrInvariant()} {valInPosition.ToStrInvariant()},{(height + 13.0 * factor).ToStrInvariant()}";
            var type3 = new ReactivePath { ThicknessOnSelection = 2, Geometry = Geometry.Parse(geometryStr3) };
            _shapes.Add(type3);
            var text = new PositionableTextBlock(_scenario.DrawingOption.FontEnlargement);
            var conversionItem = _conversionProvider.Get(DataValueType.Z) as ConversionItem<Length>;
            // The label shows the span value minus start in the selected unit system, without the
            // depth formatting used by DrawTextZ.
            var val = conversionItem.FromString(conversionItem.ToSystem(value - start), _unitSystem);
            text.Text = val;
            var size = new Size(100, 200);
            text.Measure(size);
            if (isLeft)
            {
                // Centres the label on the dimension midpoint, mirrored to negative x for the
                // left-hand case.
                text.X = X - GetPositionFromX(0) + GetPositionFromX((-value - start) / 2) - text.DesiredSize.Width / 2;
            }
            else
            {
                text.X = X + GetPositionFromX((value + start) / 2) - text.DesiredSize.Width / 2 - GetPositionFromX(0);
            }
            if (isBottom)
            {
                // Below the line the label sits half its height plus 5 px under height; above the
                // line it is lifted by twice its height.
                text.Y = Y + height + text.DesiredSize.Height / 2 + 5;
            }
            else
            {
                text.Y = Y + height - text.DesiredSize.Height * 2;
            }

            _texts.Add(text);
        }
    }
}
