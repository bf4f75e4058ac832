/*
 * Carries no data; its type alone signals a new project request.
 */
namespace ViewModels.Messages.Shared {
  public class NewProjectMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public NewProjectMessage() {        
    }
  }
}
