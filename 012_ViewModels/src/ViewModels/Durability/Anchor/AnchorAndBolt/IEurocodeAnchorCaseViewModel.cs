/*
 * Extends an anchor case with its Eurocode model, swivel presence and U pile acceptance.
 */
using Business.Durability.Anchor;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IEurocodeAnchorCaseViewModel : IAnchorCaseViewModel { 
    IEurocodeAnchorCase EurocodeAnchorCase { get; }
    bool IsSwivelPresent { get; }
    bool AcceptUPile { get; }
  }
}
