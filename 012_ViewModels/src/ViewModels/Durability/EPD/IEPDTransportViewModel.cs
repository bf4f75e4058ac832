/*
 * Declares an EPD transport view model holding a settable number and a transport line
 * ObservableCollection. The selected line and the IEPDTransport are get-only.
 */
using System.Collections.ObjectModel;
using Business.Durability.EPD;
using Business.Durability.Interface;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDTransportViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        int Number { get; set; }
        /// <summary>
        /// The distance appears twice, as a settable UnitsNet Length under _distance and as a
        /// settable string Distance.
        /// </summary>
        Length _distance { get; set; }
        string Distance { get; set; }
        ObservableCollection<IEPDTransportLineViewModel> EPDTransportLines { get; set; }

        IEPDTransportLineViewModel SelectedEPDTransport { get; }
        IEPDTransport EpdTransport { get; }
    }
}
