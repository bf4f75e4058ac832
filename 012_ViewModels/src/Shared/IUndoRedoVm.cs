using System.Windows.Input;

namespace ViewModels.Shared {
  /// <summary>
  /// Defines undo/redo functionality for view models.
  /// </summary>
  public interface IUndoRedoVm {
    /// <summary>
    /// Undo the last action.
    /// </summary>
    ICommand HandleUndo { get; }

    /// <summary>
    /// Redo the last undone action.
    /// </summary>
    ICommand HandleRedo { get; }
  }
}
