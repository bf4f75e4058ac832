using Business.Durability.Interface;
using ViewModels.Shared;
using ViewModels.Messages.Durability;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// Shows a short message summarising the latest computed results for the scenario.
    /// </summary>
    public interface IResultsIndicatorViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        #region Indicators

        /// <summary>
        /// Message of the indicator
        /// </summary>
        string ResultDescription { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Action to do when the results are available
        /// </summary>
        void OnResultsComputed(OnResultsComputed message);

        #endregion
    }
}
