/*
 * Groups one case's results: a details view model, the IDraleliaCaseResult list and per-level view
 * models, with read-only flags for error state and display options.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public interface IDraleliaCaseResultViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        IDraleliaCaseResultDetailsViewModel ResultDetails { get; }
        List<IDraleliaCaseResult> DraleliaCaseResult { get; }
        List<IDraleliaLevelResultViewModel> LevelResults { get; set; }
        bool HasBoussinesq { get; }
        bool IsInError { get; }
        bool IsSls { get; }
        bool ShowDisplacement { get; }
        string ErrorToDisplay { get; }
    }
}
