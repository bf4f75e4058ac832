/*
 * Base for MVVM Light messenger messages that carry dialog text and an optional owner window.
 * Subclasses may reassign both, and ToString yields the text.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace Common.Messages
{
    public abstract class BaseDialogMessage : MessageBase
    {
        public string Message { get; protected set; }
        public Window Parent { get; protected set; }

        public BaseDialogMessage(string message, Window parent = null)
        {
            this.Message = message;
            this.Parent = parent;
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
