/*
 * Delivers the anchorage checks and the eccentric sheet pile load checks of one anchor computation
 * together as an MvvmLight message; both lists are stored by reference as passed.
 */
using System.Collections.Generic;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace ViewModels.Messages.Durability {
  public class OnAnchorResultsComputed : GalaSoft.MvvmLight.Messaging.MessageBase {
    public List<IAnchorageCheck> AnchorageResults { get; }
    public List<IEccentricSheetPileAtSomePointCheck> LoadResults { get; }

    public OnAnchorResultsComputed(List<IAnchorageCheck> anchorageResults, List<IEccentricSheetPileAtSomePointCheck> loadResults) {
      AnchorageResults = anchorageResults;
      LoadResults = loadResults;
    }
  }
}
