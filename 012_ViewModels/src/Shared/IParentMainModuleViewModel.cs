/*
 * Defines the main module view model: project title, path and change flag, loading and
 * calculating, and commands for switching modules, project files, language, unit system, print,
 * export and messages. The generic form adds a scenario type and the module's own type.
 */
using Common.Enums;
using System.Collections.Generic;
using System.Windows.Input;
using ViewModels.ViewModels.Shared;

namespace ViewModels.Shared {
  public interface IParentMainModuleViewModel: IHandleDataViewModel, IHandleOpenFileDialog {
    string ProjectTitle { get; }
    string ProjectPath { get; set; }
    bool ProjectHasChanged { get; set; }
    void Load();
    void Calculate();
    ICommand ShowAboutWindowCommand { get; }
    ICommand SwitchToDralelia { get; }
    ICommand SwitchToDurability { get; }
    ICommand LoadProjectCommand { get; }
    ICommand SaveProjectCommand { get; }
    ICommand SaveProjectAsCommand { get; }
    ICommand ChangeLanguageCommand { get; }
    ICommand PrintCommand { get; }
    ICommand ChangeUnitSystemCommand { get; }
    ICommand CloseCommand { get; }
    ICommand NewProjectCommand { get; }
    ICommand ExportCommand { get; }
    List<LanguageViewModel> Languages { get; set; }
    ICommand RefreshMessagesCommand { get; }
  }

  /// <summary>
  /// UMainType is the module's own interface: IDurabilityViewModel, for example, passes
  /// IDurabilityScenario and itself, so its scenario list is typed
  /// ScenarioViewModel&lt;IDurabilityViewModel&gt;.
  /// </summary>
  public interface IParentMainModuleViewModel<TScenario,UMainType> : IHandleDataViewModel<TScenario>, IParentMainModuleViewModel where TScenario : class, Business.Shared.IScenario where UMainType: IParentMainModuleViewModel {
    List<ScenarioViewModel<UMainType>> ScenarioListViewModel { get; }
    void LoadProject(Business.Shared.Interface.IScenarioManager<TScenario> project);
  }
}
