using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaDrawingCutOptionViewModel"/>.
    /// </summary>
    public interface IDraleliaDrawingCutOptionViewModel : IHandleDataViewModel<IDraleliaScenario>, IHandleWindow
    {
    }
}
