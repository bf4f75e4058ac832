/*
 * Exposes four settable values for an anchor tie rod, each read and written as a string.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    public interface IAnchorTieRodViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string Z { get; set; }
        string Fed { get; set; }
        string Alpha { get; set; }
        string FtSer { get; set; }
    }
}
