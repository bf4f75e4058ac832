namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallDraleliaScenarioSynthesisSubLineViewModel"/>.
    /// </summary>
    public interface IAnchorWallDraleliaScenarioSynthesisSubLineViewModel : IDraleliaScenarioSynthesisSubLineViewModel
    {
    }
}
