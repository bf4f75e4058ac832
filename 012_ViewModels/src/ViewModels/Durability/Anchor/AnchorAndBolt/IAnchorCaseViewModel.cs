/*
 * Exposes an anchor case model of the durability scenario with its title and whether a bolt and a
 * waling are present.
 */
namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IAnchorCaseViewModel: global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    Business.Durability.Anchor.IAnchorCase AnchorCase { get; }
    string Title { get; }
    bool IsBoltPresent { get; }
    bool IsWalingPresent { get; }
  }
}
