// Stand-in for LiveCharts.Wpf.ColumnSeries: a column series with its title, values, fill and
// column width.
using System.Windows.Media;
using LiveCharts.Definitions.Series;

namespace LiveCharts.Wpf
{
    /// <summary>
    /// A series drawn as columns.
    /// </summary>
    public class ColumnSeries : ISeriesView
    {
        public string Title { get; set; }

        public IChartValues Values { get; set; }

        public Brush Fill { get; set; }

        public double MaxColumnWidth { get; set; }
    }
}
