using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="LinearLoadsListViewModel"/>.
    /// </summary>
    public interface ILinearLoadsListViewModel : IHandleListViewModel<ILinearLoadsViewModel, ILinearLoads, IDraleliaScenario>
    {
    }
}
