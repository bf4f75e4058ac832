using Common.Enums;
using System.Windows;
using System.Windows.Input;
using ViewModels.ViewModels.Dralelia.Results;
using ViewModels.Messages;

namespace ViewModels.Shared {
  ///<summary>
  /// Interface for ViewModels that contain ChildWindow
  /// Define some basic property and command.
  ///</summary>
  public interface IHandleWindow {
    /// <summary> Used for ChildWindow Title </summary>
    string Title { get; }

    /// <summary> Width of the docked panelChild </summary>
    double Width { get; }
    double MinWidth { get; }

    /// <summary> Height of the docked panelChild </summary>
    double Height { get; }
    double MinHeight { get; }

    bool IsOpened { get; set; }
    /// <summary>
    /// Called so the window can refresh its text in the new language.
    /// </summary>
    void OnChangeLanguage(OnChangeLanguageMessage message);

    void Load(Window window);

    /// <summary> Closes the childwindow </summary>
    void Close();
    /// <summary>
    /// Read before closing to tell whether the window may close now.
    /// </summary>
    bool CanBeClosed { get; }
  }


  /// <summary>
  /// Adds validate and cancel commands; IsValidated tells whether the window was closed by
  /// validation.
  /// </summary>
  public interface IHandleWindowToValidate : IHandleWindow {
    ICommand ValidateCommand { get; }
    ICommand CancelCommand { get; }
    bool IsValidated { get; }
  }

}
