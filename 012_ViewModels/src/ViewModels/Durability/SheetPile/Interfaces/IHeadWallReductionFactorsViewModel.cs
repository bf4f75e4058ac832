namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallReductionFactorsViewModel"/>.
    /// </summary>
    public interface IHeadWallReductionFactorsViewModel : IReductionFactorsViewModel
    {
    }
}
