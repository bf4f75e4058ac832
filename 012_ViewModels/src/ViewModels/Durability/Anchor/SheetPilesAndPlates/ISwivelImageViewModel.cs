using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="SwivelImageViewModel"/>.
    /// </summary>
    public interface ISwivelImageViewModel : IHandleWindow
    {
    }
}
