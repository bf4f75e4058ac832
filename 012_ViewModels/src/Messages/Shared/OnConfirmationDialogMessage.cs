/*
 * Describes a confirmation dialog: the message text, whether a cancel choice is offered, an
 * optional parent window and the view model whose DialogResult can be set. It is a plain class,
 * not a MessageBase.
 */
using System.Windows;
using ViewModels.Shared;

namespace ViewModels.Messages.Shared {
  public class OnConfirmationDialogMessage {
    public IHandleValidationDialog ViewModel { get; }

    public string Message { get; }

    public Window Parent { get; }

    public bool HasCancel { get; }

    public OnConfirmationDialogMessage(IHandleValidationDialog viewModel, string message, bool hasCancel, Window parent = null) {
      ViewModel = viewModel;
      Parent = parent;
      Message = message;
      HasCancel = hasCancel;
    }
  }
}
