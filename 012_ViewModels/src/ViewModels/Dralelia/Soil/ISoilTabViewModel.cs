using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="SoilTabViewModel"/>.
    /// </summary>
    public interface ISoilTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
    }
}
