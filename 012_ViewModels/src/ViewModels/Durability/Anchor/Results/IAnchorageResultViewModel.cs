/*
 * Declares the contract for an anchorage result view model that inherits IHandleDataViewModel over
 * an IDurabilityScenario. Each status member is get-only and comes twice, once plain and once as a
 * Total variant: Valid, HasErrors, Errors and ResultsComputationType. The anchor, bolt and two
 * waling sub-results are settable, so a caller can swap them. The bolt and both waling results
 * each sit beside a get-only Needed flag; AnchorageNumber is the only settable scalar.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IAnchorageResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        int AnchorageNumber { get; set; }
        bool Valid { get; }
        bool TotalValid { get; }
        bool HasErrors { get; }
        bool TotalHasErrors { get; }
        string Errors { get; }
        string TotalErrors { get; }
        ResultsComputationType TotalResultsComputationType { get; }
        ResultsComputationType ResultsComputationType { get; }

        IAbstractAnchorResultViewModel AnchorResult { get; set; }
        IAbstractAnchorResultViewModel BoltResult { get; set; }
        bool BoltNeeded { get; }

        IWalingResultViewModel HeadWallWalingResult { get; set; }
        bool HeadWallWalingResultNeeded { get; }

        IWalingResultViewModel AnchorWallWalingResult { get; set; }
        bool AnchorWallWalingResultNeeded { get; }
    }
}
