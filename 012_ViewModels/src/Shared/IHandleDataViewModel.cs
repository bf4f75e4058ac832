/*
 * Defines the base data view model contract: resetting values, syncing with the model, a ZIndex,
 * undo and redo commands, a messenger with connect and disconnect calls, a sheet pile provider and
 * closing help popups.
 */
using Business.Interfaces;

namespace ViewModels.Shared {
  public interface IHandleDataViewModel:IViewModelBase {
    void ResetValues();
    void SyncWithModel();
    int ZIndex { get; set; }
    System.Windows.Input.ICommand HandleRedo { get; }
    System.Windows.Input.ICommand HandleUndo { get; }
    GalaSoft.MvvmLight.Messaging.IMessenger Messenger { get; }
    ISheetPileProvider _provider { get; set; }
    void ConnectToMessenger();
    void DisconnectFromMessenger();
    void CloseHelpPopups();
  }

  /// <summary>
  /// The generic form ties the view model to a scenario manager for one reference type implementing
  /// IScenario.
  /// </summary>
  public interface IHandleDataViewModel<TScenario> : IHandleDataViewModel where TScenario : class, Business.Shared.IScenario {
    void SetProjectContext(Business.Shared.Interface.IScenarioManager<TScenario> project);
    Business.Shared.Interface.IScenarioManager<TScenario> _scenarioManager { get; set; }
  }
}
