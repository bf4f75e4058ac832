using ViewModels.ViewModels.Durability.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallLoadsViewModel"/>.
    /// </summary>
    public interface IAnchorWallLoadsViewModel : ILoadsViewModel
    {
    }
}
