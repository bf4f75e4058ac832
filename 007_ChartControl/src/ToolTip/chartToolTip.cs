/*
 * Wraps a WPF ToolTip whose content is a GraphTooltip bound to a GraphToolTipViewModel, and
 * refreshes that view model from a SeriePoint the chart supplies. The tooltip is placed relative
 * to its target, and its own background and border are transparent, so only the GraphTooltip
 * content shows.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using ChartControl.Data;
using ChartControl.Graph;
using ChartControl.ToolTip;
using Common.Extensions;

namespace ChartControl.ToolTip
{
    public class ChartToolTip : IChartToolTip
    {
        public ChartToolTip()
        {
            ToolTipInstance = new System.Windows.Controls.ToolTip();
            ViewModel = new GraphToolTipViewModel();

            ToolTipInstance.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            ToolTipInstance.Content = new GraphTooltip
            {
                DataContext = ViewModel
            };

            ToolTipInstance.Background = Brushes.Transparent;
            ToolTipInstance.BorderBrush = Brushes.Transparent;
        }

        public System.Windows.Controls.ToolTip ToolTipInstance { get; }

        public GraphToolTipViewModel ViewModel { get; }

        public SeriePoint CurrentPoint { get; private set; }

        /// <summary>
        /// A null point is ignored and the previous values stay. X gets two decimals and is shown
        /// as an absolute value unless the series is a PolylineSerieRenderer with
        /// ShowToolTipInAbsoluteValue false, so any other series type always shows the absolute
        /// value. Y is the point's Description, passed through ToStrDepth when InvertTooltipY is
        /// set.
        /// </summary>
        public void UpdateFromPosition(SeriePoint point)
        {
            if(point == null)
            {
                return;
            }

            CurrentPoint = point;
            ViewModel.SerieName = point.Serie.SerieName;

            ViewModel.LabelX = "X:";
            ViewModel.SerieColor = point.Serie.LineColor;

            ViewModel.LabelY = "Y:";


            if(point.Serie is PolylineSerieRenderer && !(point.Serie as PolylineSerieRenderer).ShowToolTipInAbsoluteValue)
            {
                ViewModel.ValueX = point.DataValue.X.ToString("N2");
            }
            else
            {
                ViewModel.ValueX = Math.Abs(point.DataValue.X).ToString("N2");
            }

            if (point.Serie is PolylineSerieRenderer && (point.Serie as PolylineSerieRenderer).InvertTooltipY)
            {
                ViewModel.ValueY = point.Description.ToStrDepth();
            }
            else
            {
                ViewModel.ValueY = point.Description;
            }
        }
    }
}
