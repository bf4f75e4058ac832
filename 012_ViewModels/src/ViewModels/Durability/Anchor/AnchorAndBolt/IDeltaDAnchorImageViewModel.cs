using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    /// <summary>
    /// View model contract implemented by <see cref="DeltaDAnchorImageViewModel"/>.
    /// </summary>
    public interface IDeltaDAnchorImageViewModel : IHandleWindow
    {
    }
}
