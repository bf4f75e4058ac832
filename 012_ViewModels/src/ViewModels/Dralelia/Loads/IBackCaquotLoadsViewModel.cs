namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="BackCaquotLoadsViewModel"/>.
    /// </summary>
    public interface IBackCaquotLoadsViewModel : ICaquotLoadsViewModel
    {
    }
}
