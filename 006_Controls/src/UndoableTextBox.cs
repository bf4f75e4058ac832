/*
 * A TextBox that hands the standard Undo and Redo commands to bound RelayCommands, pushes its Text
 * binding to the source on Enter, Tab or loss of focus, and keeps a click-selected whole text
 * selected. It can also swap the keypad decimal key for the current culture's separator and send a
 * warning string through a command. _isValidated, set by OnPreviewKeyDown, tells the LostFocus
 * handler whether a commit already happened. _isFocused, set by OnPreviewMouseDown, tells
 * OnMouseUp whether to keep the SelectAll done in OnGotFocus.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Controls
{
    public class UndoableTextBox : TextBox
    {
        /// <summary>
        /// Undo and Redo go through CommandBindings so that keyboard shortcuts and menu items
        /// routed to this box reach the bound commands.
        /// </summary>
        public UndoableTextBox()
        {
            var undoBinding = new CommandBinding()
            {
                Command = ApplicationCommands.Undo
            };
            undoBinding.CanExecute += (s, e) =>
            {
                // Start from focus, so the command is enabled only while this box has focus; with
                // no HandleUndo bound the result is just IsFocused.
                var result = IsFocused;
                this.HandleUndo?.CanExecute(null);
                if (this.HandleUndo != null)
                {
                    result = result && this.HandleUndo.CanExecute(null);
                }
                e.CanExecute = result;
            };
            undoBinding.Executed += (s, e) =>
            {
                // With no command bound, executing Undo does nothing.
                HandleUndo?.Execute(null);
            };
            this.CommandBindings.Add(undoBinding);

            var redoBinding = new CommandBinding()
            {
                Command = ApplicationCommands.Redo
            };
            redoBinding.CanExecute += (s, e) =>
            {
                // Same rule as Undo: enabled only while focused, and then only if HandleRedo
                // allows it when one is bound.
                var result = IsFocused;
                HandleRedo?.CanExecute(null);
                if (HandleRedo != null)
                {
                    result = result && HandleRedo.CanExecute(null);
                }
                e.CanExecute = result;
            };
            redoBinding.Executed += (s, e) =>
            {
                HandleRedo?.Execute(null);
            };
            this.LostFocus += this.UndoableTextBox_LostFocus;
            this.CommandBindings.Add(redoBinding);
        }

        /// <summary>
        /// Commits edits that were not already pushed by Enter or Tab; because _isValidated starts
        /// true, leaving without typing pushes nothing.
        /// </summary>
        private void UndoableTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_isValidated)
            {
                return;
            }
            this.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            // Both a plain Binding and a MultiBinding on Text are covered; whichever is absent
            // yields null and is skipped.
            BindingOperations.GetMultiBindingExpression(this, TextBox.TextProperty)?.UpdateSource();
        }

        public static readonly DependencyProperty HandleUndoProperty =
            DependencyProperty.Register("HandleUndo", typeof(RelayCommand), typeof(UndoableTextBox));

        public static readonly DependencyProperty HandleRedoProperty =
            DependencyProperty.Register("HandleRedo", typeof(RelayCommand), typeof(UndoableTextBox));

        public static readonly DependencyProperty SendWarningMessageProperty =
            DependencyProperty.Register("SendWarningMessage", typeof(RelayCommand<string>), typeof(UndoableTextBox));

        public static readonly DependencyProperty WarningModeProperty =
            DependencyProperty.Register("WarningMode", typeof(bool), typeof(UndoableTextBox), new PropertyMetadata(false));

        public static readonly DependencyProperty WarningTextProperty =
            DependencyProperty.Register("WarningText", typeof(string), typeof(UndoableTextBox), new PropertyMetadata(""));

        /// <summary>
        /// Defaults to true, so the keypad decimal key is replaced unless turned off.
        /// </summary>
        public static readonly DependencyProperty ReplaceNumPadPointByCurrentDecimalSeparatorProperty =
            DependencyProperty.Register("ReplaceNumPadPointByCurrentDecimalSeparator", typeof(bool), typeof(UndoableTextBox), new PropertyMetadata(true));

        [System.ComponentModel.Category("Custom Properties")]
        public bool ReplaceNumPadPointByCurrentDecimalSeparator
        {
            get { return (bool)GetValue(ReplaceNumPadPointByCurrentDecimalSeparatorProperty); }
            set { this.SetValue(ReplaceNumPadPointByCurrentDecimalSeparatorProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string WarningText
        {
            get { return (string)GetValue(WarningTextProperty); }
            set { this.SetValue(WarningTextProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public bool WarningMode
        {
            get { return (bool)GetValue(WarningModeProperty); }
            set { this.SetValue(WarningModeProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleUndo
        {
            get { return (RelayCommand)GetValue(HandleUndoProperty); }
            set { this.SetValue(HandleUndoProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand<string> SendWarningMessage
        {
            get { return (RelayCommand<string>)GetValue(SendWarningMessageProperty); }
            set { this.SetValue(SendWarningMessageProperty, value); }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public RelayCommand HandleRedo
        {
            get { return (RelayCommand)GetValue(HandleRedoProperty); }
            set { this.SetValue(HandleRedoProperty, value); }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Selecting everything on focus lets the user overwrite the value at once.
            SelectAll();
            this.SendMessageWarningAction();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Sending an empty string clears any warning once the box loses focus.
            SendWarningMessage?.Execute("");
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // On a click that gave this box focus, the caret and selection saved before the base
            // handler are restored afterwards, so the SelectAll from OnGotFocus survives the
            // mouse-up.
            if (!_isFocused)
            {
                int index = CaretIndex;
                int length = SelectionLength;
                base.OnMouseUp(e);
                CaretIndex = index;
                SelectionLength = length;
            }
            else
            {
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// True when the box already had keyboard focus at the last mouse press; set in
        /// OnPreviewMouseDown.
        /// </summary>
        private bool _isFocused = false;

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if (IsKeyboardFocusWithin)
            {
                _isFocused = true;
                return;
            }

            _isFocused = false;
            // Taking focus here, before the base click handling, triggers OnGotFocus and its
            // SelectAll.
            Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (ReplaceNumPadPointByCurrentDecimalSeparator && e.Key == Key.Decimal)
            {
                e.Handled = true;
                var idx = SelectionStart;
                // Clearing the selection first means the separator replaces any selected text at
                // its start; e.g. "12" with the caret at 2 under a culture using "," becomes "12,"
                // with the caret at 3.
                SelectedText = "";
                Text = Text.Insert(idx, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                SelectionStart = idx + 1;
            }
        }

        /// <summary>
        /// False after any key other than Enter or Tab, meaning there are edits not yet committed
        /// to the source.
        /// </summary>
        private bool _isValidated = true;

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Key != Key.Return && e.Key != Key.Tab)
            {
                this._isValidated = false;
                return;
            }

            this._isValidated = true;
            // Enter and Tab commit the text immediately, in the preview stage, before the key is
            // processed further.
            this.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            BindingOperations.GetMultiBindingExpression(this, TextBox.TextProperty)?.UpdateSource();

            if (e.Key == Key.Return)
            {
                // After Enter the caret returns to the start of the text.
                CaretIndex = 0;
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            // Refreshing after each key lets the warning follow WarningMode as it changes with the
            // typed text.
            this.SendMessageWarningAction();
        }

        private void SendMessageWarningAction()
        {
            if (this.SendWarningMessage != null)
            {
                // WarningMode picks the message: WarningText when on, an empty string when off.
                if (this.WarningMode)
                {
                    this.SendWarningMessage.Execute(this.WarningText);
                }
                else
                {
                    this.SendWarningMessage.Execute("");
                }
            }
        }
    }
}
