/*
 * Shows one eccentric sheet pile check at a point: the underlying result, its BetaEc, McRd, Med,
 * Wpl, Fy and Gamma0 as text, and whether it is valid.
 */
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor {
  public interface IAnchorLoadResultViewModel :IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    IEccentricSheetPileAtSomePointCheck Result { get; }
    
    string BetaEc { get; }

    string McRd { get; }

    string Med { get; }

    string Wpl { get; }

    string Fy { get; }

    string Gamma0 { get; }
    
    bool Valid { get; }
  }
}
