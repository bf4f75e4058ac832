/*
 * Describes a chart series holding a brush, a name, a list of WPF elements and a Redraw method.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ChartControl.Data
{
    public interface ITracableElement
    {
        Brush LineColor { get; set; }
        string SerieName { get; set; }
        List<UIElement> Geometry { get; }
        void Redraw();
    }
}
