/*
 * Declares the service life view model. It offers a list of durations chosen by index, a duration
 * text, and SetMaxServiceLife to pass an integer upper bound.
 */
using Business.Durability.Interface;
using System.Collections.ObjectModel;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IServiceLifeViewModel : IHandleDataViewModel<IDurabilityScenario>, ICommonScenarioViewModel, IHandleValidationDialog
    {
        /// <summary>
        /// The collection is settable and holds plain ints, paired with SelectedDurationIndex.
        /// </summary>
        ObservableCollection<int> Durations { get; set; }
        int SelectedDurationIndex { get; set; }

        string Duration { get; set; }

        void SetMaxServiceLife(int max);

        bool ServiceLifeNull { get; }
    }
}
