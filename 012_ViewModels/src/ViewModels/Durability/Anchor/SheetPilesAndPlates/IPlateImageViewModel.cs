using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="PlateImageViewModel"/>.
    /// </summary>
    public interface IPlateImageViewModel : IHandleWindow
    {
    }
}
