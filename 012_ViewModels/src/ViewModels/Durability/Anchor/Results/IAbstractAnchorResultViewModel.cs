/*
 * Gathers the anchor results of one anchorage: Eurocode and eccentric head wall results, Eurocode
 * anchor wall results and Eurocode and ASD fixation results, with the computation type, errors and
 * validity given both for this level and in total.
 */
using System;
using Business.Durability.Anchor;

namespace ViewModels.ViewModels.Durability.Anchor.Results {
  public interface IAbstractAnchorResultViewModel : global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    IEurocodeAnchorageItemsResultViewModel HeadWallAnchorEurocodeResult { get; set; }
    IEccentricAnchorResultViewModel HeadWallAnchorEccentricResult { get; set; }
    IEurocodeAnchorageItemsResultViewModel AnchorWallEurocodeResult { get; set; }
    IEurocodeAnchorFixationResultViewModel EurocodeAnchorFixationResult { get; set; }
    IASDAnchorFixationResultViewModel AsdAnchorFixationResult { get; set; }
    Common.Enums.ResultsComputationType ResultsComputationType { get; }
    Common.Enums.ResultsComputationType TotalResultsComputationType { get; }
    String TotalErrors { get; }
    String Errors { get; }
    bool PlateVerificationNeeded { get; }
    bool Valid { get; }
    bool TotalValid { get; }
  }
}
