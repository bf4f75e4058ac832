/*
 * Declares a result synthesis view model that wraps a settable IEPDResultSynthesis. It exposes a
 * settable list of line view models, plus a get-only IdType and ShowTransport.
 */
using System.Collections.Generic;
using Business.Durability.EPD;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDResultSynthesisViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        bool ShowTransport { get; }
        IEPDResultSynthesis ResultSynthesis { get; set; }
        int IdType { get; }

        /// <summary>
        /// Both _selectedLineIndex and SelectedLineIndex are public settable ints on this
        /// interface.
        /// </summary>
        int _selectedLineIndex { get; set; }
        int SelectedLineIndex { get; set; }
        List<IEPDLineSynthesisViewModel> Lines { get; set; }
    }
}
