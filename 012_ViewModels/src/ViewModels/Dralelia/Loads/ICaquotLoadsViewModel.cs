namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="CaquotLoadsViewModel"/>.
    /// </summary>
    public interface ICaquotLoadsViewModel : ISoilLoadsViewModel
    {
    }
}
