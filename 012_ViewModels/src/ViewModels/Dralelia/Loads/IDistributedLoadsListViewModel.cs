using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="DistributedLoadsListViewModel"/>.
    /// </summary>
    public interface IDistributedLoadsListViewModel : IHandleListViewModel<IDistributedLoadsViewModel, IDistributedLoads, IDraleliaScenario>
    {
    }
}
