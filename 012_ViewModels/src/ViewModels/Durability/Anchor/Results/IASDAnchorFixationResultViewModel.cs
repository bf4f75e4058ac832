namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    /// <summary>
    /// View model contract implemented by <see cref="AsdAnchorFixationResultViewModel"/>.
    /// </summary>
    public interface IASDAnchorFixationResultViewModel : IAbstractAnchorFixationResultViewModel
    {
    }
}
