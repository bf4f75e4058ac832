namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallSheetPilePickerViewModel"/>.
    /// </summary>
    public interface IAnchorWallSheetPilePickerViewModel : IMainSheetPilePickerViewModel
    {
    }
}
