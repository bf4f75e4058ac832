/*
 * Asks for a file dialog of the given FileDialogType for a view model exposing DialogFileName;
 * when not supplied, Filter stays null and FileName is an empty string.
 */
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.Messages.Shared {
  public class OnOpenFileDialogMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public IHandleOpenFileDialog ViewModel { get; }
    public FileDialogType FileDialogType { get; }
    public string Filter { get; }
    public string FileName { get; }

    public OnOpenFileDialogMessage(IHandleOpenFileDialog viewModel, FileDialogType fileDialogType, string filter = null, string fileName = "") {
      ViewModel = viewModel;
      FileDialogType = fileDialogType;
      Filter = filter;
      FileName = fileName;
    }
  }
}
