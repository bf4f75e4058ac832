/*
 * Wraps an anchor filter model with optional diameter and Fy filters, each a switch plus a text
 * value.
 */
using System;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IAnchorFilterViewModel: global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    Business.Durability.Anchor.IFilterAnchor FilterAnchor { get; set; }
    bool FilterOnDiameter { get; set; }
    string FilterDiameter { get; set; }
    bool FilterOnFy { get; set; }
    String FyFilter { get; set; }
  }
}
