/*
 * Extends IHandleValidationDialog with a settable IsCommon flag and read-only IsFirstScenario and
 * CanEdit flags.
 */
namespace ViewModels.Shared {
  public interface ICommonScenarioViewModel : IHandleValidationDialog {
    bool IsCommon { get; set; }

    bool IsFirstScenario { get; }

    bool CanEdit { get; }
  }
}
