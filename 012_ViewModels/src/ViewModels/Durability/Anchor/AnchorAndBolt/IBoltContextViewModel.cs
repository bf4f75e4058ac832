namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    /// <summary>
    /// View model contract implemented by <see cref="BoltContextViewModel"/>.
    /// </summary>
    public interface IBoltContextViewModel : IAnchorFixationContextViewModel
    {
    }
}
