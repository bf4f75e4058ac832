using System.Windows;
using System.Windows.Controls;

namespace ChartControl.ToolTip
{
    /// <summary>
    /// Interaction logic for GraphTooltip.xaml
    /// </summary>
    public partial class GraphTooltip : UserControl
    {
        /// <summary>
        /// Content of ChartToolTip. Its DataContext is a GraphToolTipViewModel.
        /// </summary>
        public GraphTooltip()
        {
            InitializeComponent();
        }
    }
}
