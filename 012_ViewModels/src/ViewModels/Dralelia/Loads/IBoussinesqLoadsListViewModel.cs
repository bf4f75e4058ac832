using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="BoussinesqLoadsListViewModel"/>.
    /// </summary>
    public interface IBoussinesqLoadsListViewModel : IHandleListViewModel<IBoussinesqLoadsViewModel, IBoussinesqLoads, IDraleliaScenario>
    {
    }
}
