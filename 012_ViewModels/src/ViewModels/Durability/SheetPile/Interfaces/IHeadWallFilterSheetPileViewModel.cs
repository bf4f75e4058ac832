namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallFilterSheetPileViewModel"/>.
    /// </summary>
    public interface IHeadWallFilterSheetPileViewModel : IFilterSheetPileViewModel
    {
    }
}
