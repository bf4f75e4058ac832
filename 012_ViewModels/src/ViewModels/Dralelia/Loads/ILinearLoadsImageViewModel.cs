using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="LinearLoadsImageViewModel"/>.
    /// </summary>
    public interface ILinearLoadsImageViewModel : IHandleWindow
    {
    }
}
