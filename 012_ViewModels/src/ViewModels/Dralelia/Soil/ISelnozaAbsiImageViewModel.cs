using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// View model contract implemented by <see cref="SelnozaAbsiImageViewModel"/>.
    /// </summary>
    public interface ISelnozaAbsiImageViewModel : IHandleWindow
    {
    }
}
