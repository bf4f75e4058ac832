/*
 * Extends an anchor case with its eccentric model, anchor and bolt counts and swivel presence.
 */
using Business.Durability.Anchor;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IEccentricAnchorCaseViewModel : IAnchorCaseViewModel {
    IEccentricAnchorCase EccentricAnchorCase { get; }
    int NumberOfAnchor { get; }
    int NumberOfBolt { get; }
    bool IsSwivelPresent { get; }
  }
}
