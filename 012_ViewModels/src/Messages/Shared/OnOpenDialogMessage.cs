/*
 * Describes a window to open for a view model: its parent, modality, resizing, whether several
 * instances may be open, a loading indicator, a CancelEventHandler for closing, activation and the
 * elapsed-seconds help display. It is a plain class rather than a MessageBase.
 */
using System.Windows;
using ViewModels.Shared;

namespace ViewModels.Messages.Shared {
  public class OnOpenDialogMessage  {
    public IHandleWindow ViewModel { get; }

    public Window Parent { get; }

    public bool IsModal { get; }

    public bool CanResize { get; }

    public bool CanOpenMultipleTimes { get; }

    public bool ShowLoading { get; }

    public System.ComponentModel.CancelEventHandler CloseAction { get; }

    /// <summary>
    /// False opens the window without activating it, so the caller keeps the focus.
    /// </summary>
    public bool ShowActivated { get; }

    /// <summary>
    /// Whether the window's help popup shows the seconds elapsed.
    /// </summary>
    public bool ShowSecondsElapsedInHelpPopup { get; }

    public OnOpenDialogMessage(IHandleWindow vm, Window parent, bool isModal = false, bool canResize = true, bool canOpenMultipleTimes = false, bool showLoading = false, System.ComponentModel.CancelEventHandler closeAction = null, bool showActivated = true, bool showSecondsElapsedInHelpPopup = false) {
      ViewModel = vm;
      Parent = parent;
      IsModal = isModal;
      CanResize = canResize;
      ShowLoading = showLoading;
      CanOpenMultipleTimes = canOpenMultipleTimes;
      CloseAction = closeAction;
      ShowActivated = showActivated;
      ShowSecondsElapsedInHelpPopup = showSecondsElapsedInHelpPopup;
    }

    /// <summary>
    /// Same as the full constructor with only vm given: no parent, non-modal, resizable, single
    /// instance, no loading indicator, no close handler, activated and no elapsed seconds.
    /// </summary>
    public OnOpenDialogMessage(IHandleWindow vm) : this(vm, null, false, true, false, false, null) { }
  }
}
