/*
 * Describes a chart tooltip exposing a WPF ToolTip, its view model, a current SeriePoint and
 * UpdateFromPosition.
 */
using ChartControl.Data;

namespace ChartControl.ToolTip
{
    public interface IChartToolTip
    {
        System.Windows.Controls.ToolTip ToolTipInstance { get; }
        GraphToolTipViewModel ViewModel { get; }
        SeriePoint CurrentPoint { get; }
        void UpdateFromPosition(SeriePoint point);
    }
}
