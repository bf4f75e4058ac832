namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorContextViewModel"/>.
    /// </summary>
    public interface IAnchorContextViewModel : IAnchorFixationContextViewModel
    {
    }
}
