/*
 * When the user presses Return or the box loses focus, a combo box with no selected item has its
 * typed text cleared if it holds items; both handlers run the same check.
 */
using System.Windows.Input;
using System.Windows.Controls;

namespace Controls
{
    public class AutoValidCombo : ComboBox
    {

        public AutoValidCombo()
        {
            LostFocus += OnLostFocusValid;
            PreviewKeyDown += OnPreviewKeyDownValid;
           
        }

        private void OnPreviewKeyDownValid(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Valid();
            }
        }

        private void OnLostFocusValid(object sender, System.Windows.RoutedEventArgs e)
        {
            Valid();
        }

        private void Valid()
        {
            // SelectedIndex of -1 means no item is selected, for example after free text was typed
            // into an editable box.
            if (SelectedIndex == -1)
            {
                if (Items.Count > 0)
                {
                    Text = "";
                }
                else
                {
                    SelectedIndex = 0;
                }
            }
        }
    }
}
