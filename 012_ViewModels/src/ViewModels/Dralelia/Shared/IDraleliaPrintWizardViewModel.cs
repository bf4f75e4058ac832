using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    /// <summary>
    /// View model contract implemented by <see cref="DraleliaPrintWizardViewModel"/>.
    /// </summary>
    public interface IDraleliaPrintWizardViewModel : IHandleDataViewModel<IDraleliaScenario>, IHandleWindow
    {
    }
}
