// Stand-in for LiveCharts.SeriesCollection: the series a chart shows.
using System.Collections.ObjectModel;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    /// <summary>
    /// The series of a chart, in order.
    /// </summary>
    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }
}
