namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="AnchorWallLoadsDataViewModel"/>.
    /// </summary>
    public interface IAnchorWallLoadsDataViewModel : ILoadsDataViewModel
    {
    }
}
