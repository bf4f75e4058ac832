namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallAnchorageItemsViewModel"/>.
    /// </summary>
    public interface IHeadWallAnchorageItemsViewModel : IAnchorageItemsViewModel
    {
    }
}
