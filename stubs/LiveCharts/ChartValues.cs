// Stand-in for LiveCharts.ChartValues<T>: an observable list of the values of one series.
using System.Collections.ObjectModel;

namespace LiveCharts
{
    /// <summary>
    /// The values of one series, in order.
    /// </summary>
    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }
}
