/*
 * Carries no data; its type alone signals a project save request.
 */
namespace ViewModels.Messages.Shared {
  public class SaveProjectMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public SaveProjectMessage() {        
    }
  }
}
