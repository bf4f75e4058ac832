namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallAnchorageItemsViewModel"/>.
    /// </summary>
    public interface IAnchorWallAnchorageItemsViewModel : IAnchorageItemsViewModel
    {
    }
}
