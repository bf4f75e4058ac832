/*
 * Declares the durability results tab: a selected sheet pile, a collection of load results with a
 * current selection, and a handler for the OnResultsComputed message.
 */
using System.Collections.ObjectModel;
using ViewModels.ViewModels.Durability.Results.Data;
using Business.Durability.Interface;
using ViewModels.Shared;
using ViewModels.Messages.Durability;

namespace ViewModels.ViewModels.Durability.Results
{
    public interface IResultsTabViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IReducedSheetPileViewModel SelectedSheetPile { get; set; }

        /// <summary>
        /// Because this is an ObservableCollection, the view is notified as items are added or
        /// removed.
        /// </summary>
        ObservableCollection<LoadResultViewModel> LoadResults { get; set; } 
        
        #region UI

        /// <summary>
        /// This is get-only, so the selection can only be changed through SelectedLoadResultIndex.
        /// </summary>
        LoadResultViewModel SelectedLoadResult { get; }

        int SelectedLoadResultIndex { get; set; }

        bool IsCalculationMethodEC3 { get; }

        #endregion

        void ResultsComputed(OnResultsComputed x);
    }
}
