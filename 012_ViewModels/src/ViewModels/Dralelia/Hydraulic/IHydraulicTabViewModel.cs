using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// View model contract implemented by <see cref="HydraulicTabViewModel"/>.
    /// </summary>
    public interface IHydraulicTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
    }
}
