/*
 * Exposes two settable values for a strut, read and written as strings.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    public interface IStrutViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string Z { get; set; }
        string Alpha { get; set; }
    }
}
