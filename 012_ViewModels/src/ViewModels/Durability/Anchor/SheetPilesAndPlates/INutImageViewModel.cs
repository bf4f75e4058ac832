using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="NutImageViewModel"/>.
    /// </summary>
    public interface INutImageViewModel : IHandleWindow
    {
    }
}
