namespace FENLEREN.Services
{
    using System.Collections.Generic;
    using System.Windows;

    using Common.Enums;
    using Common.Messages;

    using FENLEREN.Windows;

    using GalaSoft.MvvmLight.Messaging;

    using Microsoft.Win32;

    using ViewModels.Messages.Shared;
    using ViewModels.Shared;
    using Views.Windows;

    /// <summary>
    /// Answers the dialog messages the view models send on the messenger: it opens the window of
    /// a view model, asks for a file or a confirmation and gives the answer back to the view model
    /// before Send returns, and shows errors and warnings.
    /// </summary>
    public class DialogMessageHandler
    {
        private readonly Dictionary<IHandleWindow, Window> _openWindows = new Dictionary<IHandleWindow, Window>();

        public DialogMessageHandler(IMessenger messenger)
        {
            messenger.Register<OnOpenDialogMessage>(this, this.OnOpenDialog);
            messenger.Register<OnOpenFileDialogMessage>(this, this.OnOpenFileDialog);
            messenger.Register<OnConfirmationDialogMessage>(this, this.OnConfirmationDialog);
            messenger.Register<OnErrorDialogMessage>(this, x => Show(x, "Error", MessageBoxImage.Error));
            messenger.Register<OnWarningDialogMessage>(this, x => Show(x, "Warning", MessageBoxImage.Warning));
        }

        /// <summary>
        /// Opens the window of the message's view model, or brings it forward when it is open and
        /// may be opened only once; the view model gets the window through Load.
        /// </summary>
        private void OnOpenDialog(OnOpenDialogMessage message)
        {
            IHandleWindow viewModel = message.ViewModel;
            if (!message.CanOpenMultipleTimes && _openWindows.TryGetValue(viewModel, out Window openWindow))
            {
                openWindow.Activate();
                return;
            }

            var window = new DialogWindow(viewModel)
            {
                ResizeMode = message.CanResize ? ResizeMode.CanResize : ResizeMode.NoResize
            };
            if (message.Parent != null && message.Parent.IsVisible)
            {
                window.Owner = message.Parent;
            }

            window.Closing += (sender, e) =>
            {
                message.CloseAction?.Invoke(sender, e);
                if (!viewModel.CanBeClosed)
                {
                    e.Cancel = true;
                }
            };
            window.Closed += (sender, e) =>
            {
                viewModel.IsOpened = false;
                _openWindows.Remove(viewModel);
            };

            _openWindows[viewModel] = window;
            viewModel.IsOpened = true;
            viewModel.Load(window);

            if (message.IsModal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }

        /// <summary>
        /// Asks for a file to open or to save; the view model gets the file name and Yes, or
        /// Cancel.
        /// </summary>
        private void OnOpenFileDialog(OnOpenFileDialogMessage message)
        {
            FileDialog dialog = message.FileDialogType == FileDialogType.Save
                                    ? (FileDialog)new SaveFileDialog()
                                    : new OpenFileDialog();
            dialog.FileName = message.FileName ?? string.Empty;
            if (!string.IsNullOrEmpty(message.Filter))
            {
                dialog.Filter = message.Filter;
            }

            if (dialog.ShowDialog() == true)
            {
                message.ViewModel.DialogFileName = dialog.FileName;
                message.ViewModel.DialogResult = DialogResult.Yes;
            }
            else
            {
                message.ViewModel.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Asks the question with Yes / No (and Cancel when the message has it) and gives the
        /// answer to the view model.
        /// </summary>
        private void OnConfirmationDialog(OnConfirmationDialogMessage message)
        {
            MessageBoxButton buttons = message.HasCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo;
            MessageBoxResult result = PopUpWindow.Show(message.Parent, message.Message, "FENLEREN", buttons, MessageBoxImage.Question);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    message.ViewModel.DialogResult = DialogResult.Yes;
                    break;
                case MessageBoxResult.No:
                    message.ViewModel.DialogResult = DialogResult.No;
                    break;
                default:
                    message.ViewModel.DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        private static void Show(BaseDialogMessage message, string caption, MessageBoxImage image)
        {
            PopUpWindow.Show(message.Parent, message.Message, caption, MessageBoxButton.OK, image);
        }
    }
}
