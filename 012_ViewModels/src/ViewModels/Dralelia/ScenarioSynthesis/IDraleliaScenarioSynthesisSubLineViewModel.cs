using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaScenarioSynthesisSubLineViewModel"/>.
    /// </summary>
    public interface IDraleliaScenarioSynthesisSubLineViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
    }
}
