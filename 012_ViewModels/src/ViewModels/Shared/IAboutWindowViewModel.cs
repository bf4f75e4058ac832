using ViewModels.Shared;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="AboutWindowViewModel"/>.
    /// </summary>
    public interface IAboutWindowViewModel : IHandleWindow
    {
    }
}
