namespace ViewModels.ViewModels.Durability.Results.Data
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallReducedSheetPileViewModel"/>.
    /// </summary>
    public interface IAnchorWallReducedSheetPileViewModel : IReducedSheetPileViewModel
    {
    }
}
