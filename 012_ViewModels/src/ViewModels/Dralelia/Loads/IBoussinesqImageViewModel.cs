using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    /// <summary>
    /// View model contract implemented by <see cref="BoussinesqImageViewModel"/>.
    /// </summary>
    public interface IBoussinesqImageViewModel : IHandleWindow
    {
    }
}
