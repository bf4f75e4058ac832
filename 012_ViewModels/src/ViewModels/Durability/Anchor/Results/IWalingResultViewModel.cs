/*
 * Declares the minimal status contract for a waling result over an IDurabilityScenario. Its four
 * members are all get-only: computation type, validity and errors.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IWalingResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ResultsComputationType ResultsComputationType { get; }
        bool Valid { get; }
        string Errors { get; }
        bool HasErrors { get; }
    }
}
