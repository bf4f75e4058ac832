/*
 * Declares an empty MvvmLight message whose type alone is the signal; it carries no payload.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages.Durability
{
    public class OnAnchorDataChangedMessage : MessageBase
    {
    }
}
