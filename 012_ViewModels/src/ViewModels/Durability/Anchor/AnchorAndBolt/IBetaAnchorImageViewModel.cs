using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    /// <summary>
    /// View model contract implemented by <see cref="BetaAnchorImageViewModel"/>.
    /// </summary>
    public interface IBetaAnchorImageViewModel : IHandleWindow
    {
    }
}
