namespace ViewModels.ViewModels.Durability.Results.Data
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallReducedSheetPileViewModel"/>.
    /// </summary>
    public interface IHeadWallReducedSheetPileViewModel : IReducedSheetPileViewModel
    {
    }
}
