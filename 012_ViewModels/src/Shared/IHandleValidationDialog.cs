/*
 * Lets a view model hold a settable DialogResult for a dialog.
 */
using Common.Enums;

namespace ViewModels.Shared {
  public interface IHandleValidationDialog {
    DialogResult DialogResult { get; set; }
  }
}
