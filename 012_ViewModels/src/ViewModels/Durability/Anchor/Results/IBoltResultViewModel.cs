namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    /// <summary>
    /// View model contract implemented by <see cref="BoltResultViewModel"/>.
    /// </summary>
    public interface IBoltResultViewModel : IAbstractAnchorResultViewModel
    {
    }
}
