/*
 * Declares the contract for an eccentric anchor result view model over an IDurabilityScenario. Its
 * status members are get-only, while its three sub-results are settable: front and back plates
 * share one plate result type, and the swivel has its own. Each sub-result has a matching get-only
 * Show flag.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEccentricAnchorResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ResultsComputationType ResultsComputationType { get; }
        bool HasErrors { get; }
        string Errors { get; }

        IEccentricPlateResultViewModel FrontPlateResult { get; set; }
        IEccentricPlateResultViewModel BackPlateResult { get; set; }
        IEccentricSwivelResultViewModel SwivelResult { get; set; }

        bool Valid { get; }

        bool ShowFrontPlate { get; }
        bool ShowBackPlate { get; }
        bool ShowSwivel { get; }
    }
}
