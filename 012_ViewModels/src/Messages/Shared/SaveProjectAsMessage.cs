/*
 * Carries no data; its type alone signals a save-as request.
 */
namespace ViewModels.Messages.Shared {
  public class SaveProjectAsMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public SaveProjectAsMessage() {        
    }
  }
}
