namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="MainSheetPilePickerViewModel"/>.
    /// </summary>
    public interface IMainSheetPilePickerViewModel : ISheetPilePickerViewModel<IDurabilityViewModel>
    {
    }
}
