namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallDraleliaScenarioSynthesisSubLineViewModel"/>.
    /// </summary>
    public interface IHeadWallDraleliaScenarioSynthesisSubLineViewModel : IDraleliaScenarioSynthesisSubLineViewModel
    {
    }
}
