namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="EurocodeSwivelViewModel"/>.
    /// </summary>
    public interface IEurocodeSwivelViewModel : ISwivelViewModel
    {
    }
}
