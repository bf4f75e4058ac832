// Stand-in for LiveCharts.Definitions.Series.ISeriesView: one series of a chart.
namespace LiveCharts.Definitions.Series
{
    /// <summary>
    /// One series of a chart: its title and its values.
    /// </summary>
    public interface ISeriesView
    {
        string Title { get; set; }

        IChartValues Values { get; set; }
    }
}
