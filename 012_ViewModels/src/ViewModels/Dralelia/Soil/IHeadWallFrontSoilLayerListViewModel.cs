namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallFrontSoilLayerListViewModel"/>.
    /// </summary>
    public interface IHeadWallFrontSoilLayerListViewModel : IFrontSoilLayerListViewModel
    {
    }
}
