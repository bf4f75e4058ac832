namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="BackSoilLayerListViewModel"/>.
    /// </summary>
    public interface IBackSoilLayerListViewModel : ISideSoilLayerListViewModel
    {
    }
}
