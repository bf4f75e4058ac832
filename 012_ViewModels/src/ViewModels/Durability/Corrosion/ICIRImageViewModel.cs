using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    /// <summary>
    /// View model contract implemented by <see cref="CIRImageViewModel"/>.
    /// </summary>
    public interface ICIRImageViewModel : IHandleWindow, IViewModelBase
    {
    }
}
