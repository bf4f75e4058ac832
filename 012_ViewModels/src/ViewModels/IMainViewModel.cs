/*
 * Main window view model holding the durability and Dralelia module view models, the selected one,
 * and the version and project titles.
 */
using ViewModels.Shared;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Dralelia;

namespace ViewModels.ViewModels {
  public interface IMainViewModel : IHandleWindow, IHandleOpenFileDialog {
    IDurabilityViewModel DurabilityViewModel { get; set; }
    IDraleliaViewModel DraleliaViewModel { get; set; }
    IParentMainModuleViewModel SelectedViewModel { get; set; }
    string VersionAndModule { get; }
    string ProjectTitle { get; }
  }
}
