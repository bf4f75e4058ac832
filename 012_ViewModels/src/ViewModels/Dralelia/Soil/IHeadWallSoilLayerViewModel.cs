namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallSoilLayerViewModel"/>.
    /// </summary>
    public interface IHeadWallSoilLayerViewModel : ISoilLayerViewModel
    {
    }
}
