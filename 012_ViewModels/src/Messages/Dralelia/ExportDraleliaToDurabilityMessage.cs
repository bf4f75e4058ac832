using Business.Dralelia.Interface;

namespace ViewModels.Messages.Dralelia {
  /// <summary>
  /// Hands a Dralelia result to the durability module for import.
  /// </summary>
  public class ExportDraleliaToDurabilityMessage : GalaSoft.MvvmLight.Messaging.MessageBase {
    public IDraleliaResult DraleliaResult { get; }

    public ExportDraleliaToDurabilityMessage(IDraleliaResult draleliaResult) {
      DraleliaResult = draleliaResult;
    }
  }
}
