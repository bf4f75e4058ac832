namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="BackNaturalGroundLevelViewModel"/>.
    /// </summary>
    public interface IBackNaturalGroundLevelViewModel : INaturalGroundLevelViewModel
    {
    }
}
