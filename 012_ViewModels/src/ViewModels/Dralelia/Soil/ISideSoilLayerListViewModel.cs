namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="SideSoilLayerListViewModel"/>.
    /// </summary>
    public interface ISideSoilLayerListViewModel : ISoilLayerListViewModel
    {
    }
}
