/*
 * Defines the durability module view model: one view model per tab (EPD, corrosion, sheet pile,
 * results, synthesis, charts and anchor), an Excel import wizard and a scenario view model, with
 * CurrentViewModel holding the tab shown. It also carries the calculation and Excel providers, the
 * scenario commands and the anchor mode flags.
 */
using System.Windows.Input;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Enums;
using MonitoredUndo;
using Providers.File.Excel.Durability;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor;
using ViewModels.ViewModels.Durability.Charts;
using ViewModels.ViewModels.Durability.Corrosion;
using ViewModels.ViewModels.Durability.EPD;
using ViewModels.ViewModels.Durability.Results;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Synthesis;
using ViewModels.ViewModels.Shared;

namespace ViewModels.ViewModels.Durability {
  /// <summary>
  /// It passes itself as UMainType to the generic parent interface, so the scenario view model it
  /// exposes is typed for IDurabilityViewModel.
  /// </summary>
  public interface IDurabilityViewModel : IHandleDataViewModel<IDurabilityScenario>, IParentMainModuleViewModel<IDurabilityScenario, IDurabilityViewModel> {
    IHandleDataViewModel<IDurabilityScenario> CurrentViewModel { get; set; }

    ICommand SwitchToSheetPile { get;  }

    ICommand SwitchToResults { get; }

    ICommand SwitchToSynthesis { get;  }
    IEPDTabViewModel EPDTabViewModel { get; set; }
    ICorrosionTabViewModel CorrosionTabViewModel { get; set; }
    ISheetPileTabViewModel SheetPileTabViewModel { get; set; }
    IResultsTabViewModel ResultsTabViewModel { get; set; }
    ISynthesisTabViewModel SynthesisTabViewModel { get; set; }
    IChartsTabViewModel ChartsTabViewModel { get; set; }
    IAnchorTabViewModel AnchorTabViewModel { get; set; }
    IExcelImportWizardViewModel ExcelWizardViewModel { get; set; }

    IScenarioViewModel<IDurabilityViewModel> ScenarioViewModel { get; set; }

    IDurabilityCalculationProvider DurabilityCalculationProvider { get; set; }
    IDurabilityExcelProvider ExcelProvider { get; set; }

    void ComputeCalculation();

    ICommand CreateScenarioCommand { get; }
    ICommand ChangeScenarioCommand { get; }
    ICommand ChangeToNextScenarioCommand { get; }
    ICommand ChangeToPreviewScenarioCommand { get; }
    ICommand DeleteScenarioCommand { get; }
    ICommand CopyScenarioCommand { get; }
    ICommand ImportCommand { get; }
    CalculationMethod CalculationMethod { get; set; }
    bool IsAnchorActivated { get; set; }
    /// <summary>
    /// IsAnchorMode has no setter, so anchor mode changes only through SetAnchorMode, while
    /// IsAnchorActivated and IsAnchorWallPresent are set directly.
    /// </summary>
    bool IsAnchorMode { get; }
    void SetAnchorMode(bool isAnchorMode);
    bool IsAnchorWallPresent { get; set; }
  }
}
