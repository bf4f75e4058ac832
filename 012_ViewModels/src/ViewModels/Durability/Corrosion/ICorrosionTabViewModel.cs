/*
 * Declares the corrosion tab contract, whose only member is a settable ICorrosionRatesViewModel.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    public interface ICorrosionTabViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ICorrosionRatesViewModel CorrosionRates { get; set; }
    }
}
