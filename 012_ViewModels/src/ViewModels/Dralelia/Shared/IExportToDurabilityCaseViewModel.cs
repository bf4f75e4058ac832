/*
 * Represents one case offered for export, with read-only text fields, a settable Export choice and
 * a read-only CanExport flag.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public interface IExportToDurabilityCaseViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string Note { get; }
        string Description { get; }
        string Combination { get; }
        bool Export { get; set; }
        bool CanExport { get; }
    }
}
