namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="FrontCaquotLoadsViewModel"/>.
    /// </summary>
    public interface IFrontCaquotLoadsViewModel : ICaquotLoadsViewModel
    {
    }
}
