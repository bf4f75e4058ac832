using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// View model contract implemented by <see cref="BucklingLengthWizardViewModel"/>.
    /// </summary>
    public interface IBucklingLengthWizardViewModel : IHandleListViewModel<IBucklingLengthLineViewModel, IBucklingLengthLine, IDurabilityScenario>, IHandleWindow
    {
    }
}
