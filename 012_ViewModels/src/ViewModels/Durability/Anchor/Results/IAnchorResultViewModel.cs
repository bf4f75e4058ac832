namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorResultViewModel"/>.
    /// </summary>
    public interface IAnchorResultViewModel : IAbstractAnchorResultViewModel
    {
    }
}
