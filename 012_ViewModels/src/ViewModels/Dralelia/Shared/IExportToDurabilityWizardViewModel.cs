/*
 * Wizard contract that pairs scenario data and window validation with a settable IDraleliaResult
 * to export.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public interface IExportToDurabilityWizardViewModel : IHandleDataViewModel<IDraleliaScenario>, IHandleWindowToValidate
    {
        IDraleliaResult Results { get; set; }
    }
}
