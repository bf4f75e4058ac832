/*
 * Base view model contract: update, clearing undo stacks and an undo root.
 */
namespace ViewModels.Shared {
  public interface IViewModelBase {
    void Update();
    void ClearUndoRedoStacks();
    object UndoRootValue { get; set; }
  }
}
