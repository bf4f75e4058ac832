using Business.Durability.Interface;

namespace ViewModels.ViewModels.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="DurabilityFootNotesViewModel"/>.
    /// </summary>
    public interface IDurabilityFootNotesViewModel : IFootNotesViewModel<IDurabilityScenario>
    {
    }
}
