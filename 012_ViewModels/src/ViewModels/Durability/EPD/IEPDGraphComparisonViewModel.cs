/*
 * Declares the graph comparison contract over an IDurabilityScenario. It holds settable lists of
 * scenario view models and result syntheses. CreateVmLines takes one synthesis and its scenario,
 * and ShowTransport is get-only.
 */
using System.Collections.Generic;
using Business.Durability.EPD;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDGraphComparisonViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        List<IEPDScenarioViewModel> EpdScenarios { get; set; }
        List<IEPDResultSynthesis> Model { get; set; }
        void CreateVmLines(IEPDResultSynthesis ResultSynthesis, IEPDScenario scenario);
        bool ShowTransport { get; }
    }
}
