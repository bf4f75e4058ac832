namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="FrontSoilLayerListViewModel"/>.
    /// </summary>
    public interface IFrontSoilLayerListViewModel : ISideSoilLayerListViewModel
    {
    }
}
