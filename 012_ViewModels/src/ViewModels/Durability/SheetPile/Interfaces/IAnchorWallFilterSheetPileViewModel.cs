namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallFilterSheetPileViewModel"/>.
    /// </summary>
    public interface IAnchorWallFilterSheetPileViewModel : IFilterSheetPileViewModel
    {
    }
}
