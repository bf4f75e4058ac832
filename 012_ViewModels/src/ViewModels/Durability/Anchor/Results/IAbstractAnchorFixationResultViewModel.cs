/*
 * Exposes one anchor fixation check with its computation type, an error text and a validity flag.
 */
using Business.Durability.Anchor;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace ViewModels.ViewModels.Durability.Anchor.Results {
  public interface IAbstractAnchorFixationResultViewModel : global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    IAbstractAnchorFixationCheck Result { get; }
    Common.Enums.ResultsComputationType ResultsComputationType { get; }
    string Errors { get; }
    bool Valid { get; }
  }
}
