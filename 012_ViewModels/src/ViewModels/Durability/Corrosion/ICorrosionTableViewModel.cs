/*
 * Declares a corrosion table view model that also implements IHandleWindow and exposes a get-only
 * ICorrosionTable.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    public interface ICorrosionTableViewModel : IHandleDataViewModel<IDurabilityScenario>, IHandleWindow
    {
        ICorrosionTable Table { get; }
    }
}
