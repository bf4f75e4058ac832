namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="EurocodeBendingPlateViewModel"/>.
    /// </summary>
    public interface IEurocodeBendingPlateViewModel : IBendingPlateViewModel
    {
    }
}
