using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// View model contract implemented by <see cref="LoadsImageViewModel"/>.
    /// </summary>
    public interface ILoadsImageViewModel : IHandleWindow
    {
    }
}
