namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="HeadWallSheetPilePickerViewModel"/>.
    /// </summary>
    public interface IHeadWallSheetPilePickerViewModel : IMainSheetPilePickerViewModel
    {
    }
}
