/*
 * Declares a read-only wall result view model that wraps a settable IEPDWallResult. It shows four
 * get-only strings, from Reuse to TimesSSpUsed.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    public interface IEPDWallResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEPDWallResult WallResult { get; set; }
        string Reuse { get; }
        string Recycle { get; }
        string LandFill { get; }
        string TimesSSpUsed { get; }
    }
}
