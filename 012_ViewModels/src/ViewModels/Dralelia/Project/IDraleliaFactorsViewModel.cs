using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Project
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaFactorsViewModel"/>.
    /// </summary>
    public interface IDraleliaFactorsViewModel : IHandleDataViewModel<IDraleliaScenario>, IHandleWindow
    {
    }
}
