/*
 * Declares the table comparison contract. Its CreateVmLines has the same signature as the graph
 * comparison's version. Model and the three grid line collections are settable
 * ObservableCollections, and ShowTransport is settable here, unlike in the graph comparison.
 */
using System.Collections.ObjectModel;
using Business.Durability.EPD;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDTableComparisonViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        bool ShowTransport { get; set; }
        void CreateVmLines(IEPDResultSynthesis ResultSynthesis, IEPDScenario scenario);
        ObservableCollection<IEPDResultSynthesis> Model { get; set; }
        ObservableCollection<ITableComparisonLineViewModel> GridLines1 { get; set; }
        ObservableCollection<ITableComparisonLineViewModel> GridLines2 { get; set; }
        ObservableCollection<ITableComparisonLineViewModel> GridLines3 { get; set; }
    }
}
