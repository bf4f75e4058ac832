namespace Views.Windows
{
    using System.Windows;

    /// <summary>
    /// Shows a message to the user in a message box, over the given window when there is one.
    /// </summary>
    public static class PopUpWindow
    {
        public static MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton buttons, MessageBoxImage image)
        {
            return owner != null
                       ? MessageBox.Show(owner, message, caption, buttons, image)
                       : MessageBox.Show(message, caption, buttons, image);
        }
    }
}
