/*
 * Declares the EPD tab contract. It also implements IHandleValidationDialog and holds graph and
 * table comparison children plus an ObservableCollection of scenarios with a settable selection.
 * CalculateAll takes no arguments and returns void.
 */
using System.Collections.ObjectModel;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDTabViewModel : IHandleDataViewModel<IDurabilityScenario>, IHandleValidationDialog
    {
        IEPDGraphComparisonViewModel GraphComparison { get; set; }
        IEPDTableComparisonViewModel TableComparison { get; set; }

        ObservableCollection<IEPDScenarioViewModel> Scenarios { get; set; }

        bool WallCommonAndAnchorWall { get; }

        IEPDScenarioViewModel SelectedScenario { get; set; }
        void CalculateAll();
        bool ShowComparison { get; }
    }
}
