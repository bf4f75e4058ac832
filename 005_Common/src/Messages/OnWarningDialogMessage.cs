using System.Windows;

namespace Common.Messages
{
    /// <summary>
    /// Asks the view to show a warning message box.
    /// </summary>
    public class OnWarningDialogMessage : BaseDialogMessage
    {
        public OnWarningDialogMessage(string message, Window parent = null) : base(message, parent)
        {
        }
    }
}
