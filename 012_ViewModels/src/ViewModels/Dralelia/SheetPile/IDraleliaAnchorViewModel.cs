/*
 * Exposes four settable values of an anchor, each read and written as a string rather than as a
 * number.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    public interface IDraleliaAnchorViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string Z { get; set; }
        string Alpha { get; set; }
        string LFree { get; set; }
        string LEmbedded { get; set; }
    }
}
