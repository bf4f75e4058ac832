using System.Windows.Input;
using ViewModels.ViewModels.Durability.Charts;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// Sheet pile picker used on the charts tab, where a change of section takes effect only once
    /// it has been validated.
    /// </summary>
    public interface IChartSheetPilePickerViewModel : ISheetPilePickerViewModel<IChartsTabViewModel>
    {
        /// <summary>
        /// Gets a value indicating whether this instance can validate sheet pile change.
        /// </summary>
        /// <value><c>true</c> if this instance can validate sheet pile change; otherwise, <c>false</c>.</value>
        bool CanValidateSheetPileChange { get; }

        /// <summary>
        /// Gets the validate command, processed automatically in
        /// the ICharts, PickerView.
        /// </summary>
        ICommand ChartValidateCommand { get; }
    }
}
