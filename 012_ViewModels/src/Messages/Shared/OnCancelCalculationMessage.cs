/*
 * Carries no data; its type alone signals a calculation cancel request.
 */
using ViewModels.ViewModels.Dralelia;

namespace ViewModels.Messages.Shared {
  public class OnCancelCalculationMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public OnCancelCalculationMessage() { }
  }
}
