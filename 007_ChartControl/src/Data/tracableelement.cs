/*
 * Abstract base for series drawn on a ChartCanvas: subclasses supply a color, a name,
 * nearest-point lookup and Redraw, and collect their UI elements in Geometry. NormalizePoint maps
 * data values to canvas pixels.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ChartControl;
using System.Collections.Generic;

namespace ChartControl.Data
{
    public abstract class TracableElement : UserControl, ITracableElement
    {
        #region Fields

        protected ChartCanvas _parent;

        #endregion Fields

        #region Methods
        public abstract Brush LineColor { get; set; }

        public abstract string SerieName { get; set; }

        public abstract Tuple<SeriePoint, double> GetClosestPoint(Point p, bool interpolate);

        public abstract void Redraw();

        /// <summary>
        /// Maps linearly, with Y flipped. Range value 50 on a 0..100 axis and a 270-wide canvas
        /// gives X 135; domain value 2 on a 0..10 axis and height 250 gives Y 250 - 50 = 200. A
        /// zero span skips the division. _parent must be set first, and a NaN canvas size is
        /// written back to the canvas as 270 by 250.
        /// </summary>
        protected Point NormalizePoint(IAxisSystem axisSystem, double rangeData, double domainData)
        {
            if (double.IsNaN(_parent.Canvas.Width))
            {
                _parent.Canvas.Width = 270;
            }
            if (double.IsNaN(_parent.Canvas.Height))
            {
                _parent.Canvas.Height = 250;
            }

            return new Point
            {
                X = (axisSystem.AxisRange.Max - axisSystem.AxisRange.Min != 0)? ((rangeData - axisSystem.AxisRange.Min) * _parent.Canvas.Width) / (axisSystem.AxisRange.Max - axisSystem.AxisRange.Min) : ((rangeData - axisSystem.AxisRange.Min) * _parent.Canvas.Width),
                Y = (axisSystem.AxisDomain.Max - axisSystem.AxisDomain.Min != 0.0)? _parent.Canvas.Height - ((domainData - axisSystem.AxisDomain.Min) * _parent.Canvas.Height) / (axisSystem.AxisDomain.Max - axisSystem.AxisDomain.Min) : _parent.Canvas.Height - ((domainData - axisSystem.AxisDomain.Min) * _parent.Canvas.Height)
            };
        }

        /// <summary>
        /// The list of element to draw
        /// </summary>
        public List<UIElement> Geometry { get; set; } = new List<UIElement>();

        #endregion Methods
    }
}
