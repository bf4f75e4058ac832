/*
 * File dialog handler that also holds the chosen file name.
 */
using Common.Enums;
using System;

namespace ViewModels.Shared {
  public interface IHandleOpenFileDialog : IHandleValidationDialog {
    String DialogFileName { get; set; }
  }
}
