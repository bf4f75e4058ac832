using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaScenarioSynthesisLineViewModel"/>.
    /// </summary>
    public interface IDraleliaScenarioSynthesisLineViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
    }
}
