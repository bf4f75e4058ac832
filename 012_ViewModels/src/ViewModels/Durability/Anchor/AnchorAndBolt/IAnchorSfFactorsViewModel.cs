/*
 * Holds three anchor Sf factor values as settable strings for editing.
 */
using System;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IAnchorSfFactorsViewModel: IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    String SfTorrevanNetArea { get; set; }
    String SfAsdoThread { get; set; }
    String SfAsdoShaft { get; set; }
  }
}
