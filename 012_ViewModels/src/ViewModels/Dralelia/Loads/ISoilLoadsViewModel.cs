namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="SoilLoadsViewModel"/>.
    /// </summary>
    public interface ISoilLoadsViewModel : IDraleliaLoadsViewModel
    {
    }
}
