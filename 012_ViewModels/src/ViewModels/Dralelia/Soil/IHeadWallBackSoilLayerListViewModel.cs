namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallBackSoilLayerListViewModel"/>.
    /// </summary>
    public interface IHeadWallBackSoilLayerListViewModel : IBackSoilLayerListViewModel
    {
    }
}
