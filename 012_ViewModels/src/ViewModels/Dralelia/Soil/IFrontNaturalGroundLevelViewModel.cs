namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="FrontNaturalGroundLevelViewModel"/>.
    /// </summary>
    public interface IFrontNaturalGroundLevelViewModel : INaturalGroundLevelViewModel
    {
    }
}
