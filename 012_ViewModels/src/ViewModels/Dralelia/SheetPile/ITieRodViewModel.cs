/*
 * Tie rod contract in which Z1 and Z2 are settable, while L and Alpha are read-only strings.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    public interface ITieRodViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string Z1 { get; set; }
        string Z2 { get; set; }
        string L { get; }
        string Alpha { get; }
    }
}
