/*
 * Draws one chart axis into its own Canvas, which Geometry hands out as a one-item list for the
 * chart to add to its plot area. The constructor stores the endpoints, the plot size and the Axis,
 * sets default colours and thicknesses, and calls Redraw at once, so later changes to those
 * properties show only after another Redraw. Redraw clears the canvas, adds the title, then ticks,
 * grid lines and labels when ThickStep is a nonzero number, and the axis line last. The Axis
 * orientation decides whether steps advance along X or Y.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Common.Extensions;
using ChartControl.Data;

namespace ChartControl.Graph
{
    public class AxisRenderer : ITracableElement
    {
        private readonly Point _origin;
        private readonly Point _end;
        private readonly Point _canvasSize;
        private readonly Axis _axis;
        private readonly Canvas _canvas;

        public Brush LineColor { get; set; }
        public double LineThickness { get; set; }
        public Brush GridLineColor { get; set; }
        public double GridLineThickness { get; set; }

        public List<UIElement> Geometry
        {
            // A new list on each get, but it always holds the same canvas instance.
            get { return new List<UIElement> { _canvas }; }
        }

        public string SerieName { get; set; }

        public AxisRenderer(Point origin, Point end, Point canvasSize, Axis axis)
        {
            _origin = origin;
            _end = end;
            _canvasSize = canvasSize;
            _axis = axis;
            _canvas = new Canvas();
            LineColor = Brushes.Black;
            GridLineColor = Brushes.LightGray;
            LineThickness = 1;
            GridLineThickness = 1;
            Redraw();
        }

        public void Redraw()
        {
            _canvas.Children.Clear();
            if (!_axis.Title.IsNullOrEmpty()) DrawTitle();
            if(!double.IsNaN(_axis.ThickStep) && _axis.ThickStep !=0)
                DrawThicksAndGrid();
            var line = new Line { Stroke = LineColor, StrokeThickness = LineThickness, X1 = _origin.X, Y1 = _origin.Y, X2 = _end.X, Y2 = _end.Y };
            _canvas.Children.Add(line);
        }

        private void DrawTitle()
        {
            var textBlock = new TextBlock();
            // Without brackets the title is plain text; otherwise it is cut at the first '[' and
            // first ']' into before, subscript inside and after, so "U[in] (V)" gives "U",
            // subscript "in", " (V)".
            if (!_axis.Title.Contains("[") && !_axis.Title.Contains("]"))
            {
                textBlock.Text = _axis.Title;
            }
            else
            {
                var s1 = new Run();
                s1.Text = _axis.Title.Substring(0, _axis.Title.IndexOf('['));
                var s2 = new Run();
                s2.Text = _axis.Title.Substring(_axis.Title.IndexOf('[') + 1, _axis.Title.IndexOf(']') - _axis.Title.IndexOf('[') - 1);
                s2.BaselineAlignment = BaselineAlignment.Subscript;
                s2.FontSize = 11;
                var s3 = new Run();
                s3.Text = _axis.Title.Substring(_axis.Title.IndexOf(']') + 1, _axis.Title.Length - _axis.Title.IndexOf(']') - 1);
                textBlock.Inlines.Add(s1);
                textBlock.Inlines.Add(s2);
                textBlock.Inlines.Add(s3);
            }
            textBlock.Foreground = _axis.TitleColor;
            if (_axis.Orientation == Orientation.Vertical)
            {
                // Rotated -90 degrees about its top-left corner, the text reads upward and extends
                // above its Top, so Top is set half its unrotated width below the axis midpoint to
                // centre it; Left puts it 65 px left of the axis.
                textBlock.RenderTransform = new RotateTransform(-90);
                textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetLeft(textBlock, -65);
                Canvas.SetTop(textBlock, (_origin.Y + _end.Y) / 2 + textBlock.DesiredSize.Width / 2);
                _canvas.Children.Add(textBlock);
                return;
            }
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(textBlock, (_origin.X + _end.X) / 2 - textBlock.DesiredSize.Width / 2);
            // Horizontal titles are centred on the axis midpoint, 28 px below the line, beneath
            // the tick labels.
            Canvas.SetTop(textBlock, _end.Y + 28);
            _canvas.Children.Add(textBlock);
        }

        private void DrawThicksAndGrid()
        {
            // n is the number of steps, each moving the position by the axis length divided by n.
            // Min 0, Max 10, ThickStep 2 gives n = 5, and a 340 px horizontal axis steps 68 px; on
            // a vertical axis end.Y minus origin.Y is negative, so ticks climb upward.
            double n = (_axis.Max - _axis.Min) / (_axis.ThickStep);
            Point stride = new Point(_axis.Orientation == Orientation.Vertical ? 0 : (_end.X - _origin.X) / n, _axis.Orientation == Orientation.Vertical ? (_end.Y - _origin.Y) / n : 0);
            // Ticks are 5 px long, to the left on a vertical axis and downward on a horizontal
            // one.
            Point thickDimensions = new Point(_axis.Orientation == Orientation.Vertical ? 5 : 0, _axis.Orientation == Orientation.Vertical ? 0 : 5);
            Point currentPos = new Point(_origin.X, _origin.Y);
            // More than 100 steps, or a non-finite value, draws no ticks, grid or labels.
            if (n > 100 || double.IsNaN(currentPos.Y) || double.IsNaN(currentPos.X) || double.IsInfinity(_axis.Max) || double.IsInfinity(_axis.Min) || double.IsInfinity(_axis.ThickStep))
                return;
            string suffix = string.Empty;
            // When Min and ThickStep are whole numbers the format gets a "0" precision, so "F"
            // becomes "F0" and labels show no decimals.
            if (_axis.Min % 1 == 0 && _axis.ThickStep % 1 == 0)
            {
                suffix = "0";
            }
            bool grid = !double.IsNaN(GridLineThickness) && GridLineThickness != 0;
            for (double i = _axis.Min; i <= _axis.Max; i += _axis.ThickStep)
            {
                // The grid line at Min is left out unless DrawFirstLine is set, as it lies at the
                // axis origin. On a vertical axis it spans the full plot width at the tick's Y; on
                // a horizontal one it runs from the top down to the tick's Y.
                if (grid && (i != _axis.Min || _axis.DrawFirstLine))
                {
                    var grll = new Line { Stroke = GridLineColor, StrokeThickness = GridLineThickness, StrokeDashArray = { 5, 5 }, X1 = _axis.Orientation == Orientation.Vertical ? 0 : currentPos.X, Y1 = (_axis.Orientation == Orientation.Vertical ? currentPos.Y : 0), X2 = _axis.Orientation == Orientation.Vertical ? _canvasSize.X : currentPos.X, Y2 = currentPos.Y };
                    _canvas.Children.Add(grll);
                }
                var thick = new Line { Stroke = LineColor, StrokeThickness = LineThickness, X1 = currentPos.X - thickDimensions.X, Y1 = currentPos.Y, X2 = currentPos.X, Y2 = currentPos.Y + thickDimensions.Y };
                _canvas.Children.Add(thick);
                // The "E" format always gets a precision, becoming "E0" when no suffix was set.
                if (_axis.ThickStepFormat == "E" && string.IsNullOrEmpty(suffix)) suffix = "0";
               
                string labelContent = (_axis.AbsoluteValue ? Math.Abs(i) : i).ToString(_axis.ThickStepFormat + suffix, CultureInfo.CurrentCulture);
                // Zero is always labelled "0", whatever the format.
                if (i == 0)
                    labelContent = "0";
                var label = new TextBlock { Text = labelContent, FontSize=_axis.FontSize};
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                _canvas.Children.Add(label);
                // Horizontal labels are centred under their tick; vertical ones end at the tick's
                // outer end and are centred on it vertically.
                var xadjust = _axis.Orientation == Orientation.Horizontal ? -label.DesiredSize.Width / 2 : -label.DesiredSize.Width;
                var yadjust = _axis.Orientation == Orientation.Vertical ? label.DesiredSize.Height / 2 : 0;
                Canvas.SetLeft(label, currentPos.X - thickDimensions.X + xadjust);
                Canvas.SetTop(label, currentPos.Y + thickDimensions.Y - yadjust);
                currentPos = new Point(currentPos.X + stride.X, currentPos.Y + stride.Y);
            }
        }
    }
}
