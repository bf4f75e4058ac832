/*
 * Exposes an anchor or bolt model with its name and its Fy, Fua, DIni, Tolerance, AsIni and AgIni
 * values as read-only strings.
 */
using ViewModels.Shared;
namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IAnchorFixationViewModel: IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    /// <summary>
    /// Anchor or bolt model concerned
    /// </summary>
    Business.Durability.Anchor.IAnchorFixation Anchor { get; set; }

    string Name { get; }
    string Fy { get; }
    string Fua { get; }
    string DIni { get; }
    string Tolerance { get; }
    string AsIni { get; }
    string AgIni { get; }
  }
}
