using System.Windows;

namespace Common.Messages
{
    /// <summary>
    /// Asks the view to show an error message box.
    /// </summary>
    public class OnErrorDialogMessage : BaseDialogMessage
    {
        public OnErrorDialogMessage(string message, Window parent = null) : base(message, parent)
        {
        }
    }
}
