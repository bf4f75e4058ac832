using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaScenarioSynthesisTabViewModel"/>.
    /// </summary>
    public interface IDraleliaScenarioSynthesisTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
    }
}
