using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="DistributedLoadImageViewModel"/>.
    /// </summary>
    public interface IDistributedLoadImageViewModel : IHandleWindow
    {
    }
}
