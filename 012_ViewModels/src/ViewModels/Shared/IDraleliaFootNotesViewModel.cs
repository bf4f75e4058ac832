using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaFootNotesViewModel"/>.
    /// </summary>
    public interface IDraleliaFootNotesViewModel : IFootNotesViewModel<IDraleliaScenario>
    {
    }
}
