namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallReductionFactorsViewModel"/>.
    /// </summary>
    public interface IAnchorWallReductionFactorsViewModel : IReductionFactorsViewModel
    {
    }
}
