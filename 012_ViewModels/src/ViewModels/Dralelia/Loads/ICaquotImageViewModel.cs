using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="CaquotImageViewModel"/>.
    /// </summary>
    public interface ICaquotImageViewModel : IHandleWindow
    {
    }
}
