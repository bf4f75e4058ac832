using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Seismic
{
    /// <summary>
    /// View model contract implemented by <see cref="WestergaardImageViewModel"/>.
    /// </summary>
    public interface IWestergaardImageViewModel : IHandleWindow
    {
    }
}
