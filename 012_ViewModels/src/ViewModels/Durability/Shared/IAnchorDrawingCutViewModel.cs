namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorDrawingCutViewModel"/>.
    /// </summary>
    public interface IAnchorDrawingCutViewModel : IDrawingCutViewModel
    {
    }
}
