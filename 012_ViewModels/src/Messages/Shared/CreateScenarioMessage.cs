/*
 * Requests a new scenario, carrying only the description text to give it.
 */
namespace ViewModels.Messages.Shared {
  public class CreateScenarioMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public string Description { get; }

    public CreateScenarioMessage(string description) {
      this.Description = description;
    }
  }
}
