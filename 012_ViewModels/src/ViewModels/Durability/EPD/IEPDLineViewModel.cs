/*
 * Declares a read-only EPD line view model. It wraps a settable IEPDLine and exposes A1_A3, A4,
 * C3, D, Total, TotalPerUse, Unit and Code as get-only strings.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDLineViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEPDLine Line { get; set; }
        string A1_A3 { get; }
        string C3 { get; }
        string D { get; }
        string Unit { get; }
        string Code { get; }
        string A4 { get; }
        string Total { get; }
        string TotalPerUse { get; }
    }
}
