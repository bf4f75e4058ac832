/*
 * Exposes two read-only display flags for a case result's detail view, bound to an
 * IDraleliaScenario.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public interface IDraleliaCaseResultDetailsViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        bool IsSls { get; }
        bool ShowDisplacement { get; }
    }
}
