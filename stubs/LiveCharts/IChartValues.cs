// Stand-in for LiveCharts.IChartValues: the values of one series.
using System.Collections;

namespace LiveCharts
{
    /// <summary>
    /// The values a series shows, added one by one.
    /// </summary>
    public interface IChartValues : IList
    {
    }
}
