/*
 * Coordinates the durability module's eight tabs, its footnotes and its print and Excel wizards
 * around one shared scenario manager, passing context, reset, sync and update calls on to each of
 * them. Data-change messages mark the project as changed and start Calculate. Calculate cancels
 * busy workers and runs the wall checks and then the anchor checks on a BackgroundWorker; when the
 * run completes, the anchor results go to the anchor tab and the view is refreshed. Imported
 * projects and new scenarios take the same route: SetProjectContext, then ResetValues where it
 * applies, then LoadScenario, then property notifications. Changing the displayed wall, the design
 * approach or the language ends in SyncWithModel followed by a fresh Calculate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Logging;
using Common.Messages;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.Anchoring.Eccentric.Interfaces;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;
using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Providers.File;
using Providers.File.PelviRen;
using Providers.File.Excel.Durability;
using Unity;
using ViewModels.Extensions;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Anchor;
using ViewModels.ViewModels.Durability.Charts;
using ViewModels.ViewModels.Durability.Corrosion;
using ViewModels.ViewModels.Durability.EPD;
using ViewModels.ViewModels.Durability.Results;
using ViewModels.ViewModels.Durability.Results.Data;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.Shared.Print;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Summary;
using ViewModels.ViewModels.Durability.Synthesis;
using ViewModels.ViewModels.Shared;

namespace ViewModels.ViewModels.Durability
{
    public class DurabilityViewModel : ParentMainModuleViewModel<IDurabilityScenario, IDurabilityViewModel>, IDurabilityViewModel
    {
        #region Sub-ViewModel

        /// <summary>
        /// Computes one anchorage check per anchor level and, for the eccentric method, the head
        /// wall load-point checks. When it is null, LaunchAnchorCalculation returns null and the
        /// anchor tab keeps its previous results.
        /// </summary>
        public IAnchorCalculationProvider AnchorProvider;
        public IExportProvider ExportProvider;

        #endregion

        public bool IsAnchorActivated { get; set; } = true;

        /// <summary>
        /// Passes no scenario view model, uses RegisterToken.None and registers no messages. No tab
        /// is assigned, so every tab property stays null after this constructor.
        /// </summary>
        public DurabilityViewModel() : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Subscribes this instance to three messages on the given messenger. The injection
        /// constructor chains here first, so the handlers exist before any tab is assigned.
        /// </summary>
        public DurabilityViewModel(IScenarioViewModel<IDurabilityViewModel> scenarioViewModel,
            IAboutWindowViewModel aboutWindow, IMessenger messenger) : base(scenarioViewModel, aboutWindow, messenger, RegisterToken.Durability)
        {
            // Both kinds of data-change message go through DataChanged. That method sends a new
            // OnDataChangedMessage, but only to IMainViewModel recipients.
            messenger.Register<OnDataChangedMessage>(this, x => OnDataChanged(x));
            messenger.Register<OnAnchorDataChangedMessage>(this, x => OnAnchorDataChanged(x));
            messenger.Register<OnChangeLanguageMessage>(this, x => OnChangeLanguage(x));
        }

        /// <summary>
        /// Unity picks this constructor. The tab properties must all be set before
        /// SetProjectContext, ResetValues and SyncWithModel run below, because each of those calls
        /// every tab in turn.
        /// </summary>
        [InjectionConstructor]
        public DurabilityViewModel(IResultsTabViewModel ResultsTabViewModel,
            IAboutWindowViewModel aboutWindow, ISynthesisTabViewModel SynthesisTabViewModel,
            ICorrosionTabViewModel CorrosionTabViewModel, ISheetPileTabViewModel SheetPileTabViewModel,
            IChartsTabViewModel ChartsTabViewModel, IEPDTabViewModel epdTabViewModel,
            ISummaryTabViewModel SummaryTabViewModel,
            IAnchorTabViewModel AnchorTabViewModel, IScenarioViewModel<IDurabilityViewModel> scenarioViewModel,
            IDurabilityFootNotesViewModel footNotesViewModel, IExcelImportWizardViewModel excelWizardViewModel,
            IDurabilityPrintViewModel printWizard, IAnchorCalculationProvider anchorProvider,
            IDurabilityCalculationProvider DurabilityCalculationProvider, IExportProvider ExportProvider,
            IDurabilityExcelProvider excelProvider, IPelviRenProvider pelviRenProvider,
            IDurabilityBusinessIntegrityRulesProvider businessIntegrityRules,
            IMessenger messenger) : this(scenarioViewModel, aboutWindow, messenger)
        {
            this.SheetPileTabViewModel = SheetPileTabViewModel;
            this.ResultsTabViewModel = ResultsTabViewModel;
            this.EPDTabViewModel = epdTabViewModel;
            this.SynthesisTabViewModel = SynthesisTabViewModel;
            this.CorrosionTabViewModel = CorrosionTabViewModel;
            this.ChartsTabViewModel = ChartsTabViewModel;
            this.SummaryTabViewModel = SummaryTabViewModel;
            this.AnchorTabViewModel = AnchorTabViewModel;
            this.FootNotesViewModel = footNotesViewModel;
            this.DurabilityCalculationProvider = DurabilityCalculationProvider;
            this.AnchorProvider = anchorProvider;
            this.ExportProvider = ExportProvider;
            this.ExcelProvider = excelProvider;
            this.PelviRenProvider = pelviRenProvider;
            this.BusinessIntegrityRules = businessIntegrityRules;
            this.ExcelWizardViewModel = excelWizardViewModel;
            this.PrintWizard = printWizard;

            // The tab collection used by SetAnchorMode to reset every ZIndex. The footnotes, print
            // and Excel wizard view models are not tabs and are left out of it.
            Tabs = new List<IHandleDataViewModel<IDurabilityScenario>>
            {
                SheetPileTabViewModel,
                CorrosionTabViewModel,
                ResultsTabViewModel,
                AnchorTabViewModel,
                SynthesisTabViewModel,
                SummaryTabViewModel, ChartsTabViewModel, EPDTabViewModel
            };
            // Loads the initial project from the data provider and hands its manager to the base
            // class, every tab, the scenario view model and the print wizard.
            SetProjectContext(_dataProvider.GetProject<IDurabilityScenario>(true));
            CurrentViewModel = SheetPileTabViewModel;
            // Raising the ZIndex to 1 puts the sheet pile tab on top. SetAnchorMode later lowers
            // every tab to 0 before raising the chosen one.
            CurrentViewModel.ZIndex = 1;
            UndoRootValue = CurrentViewModel;
            // Clears tab state before the first SyncWithModel, so the tabs are filled only from
            // the loaded scenario.
            ResetValues();
            SyncWithModel();
        }

        public IExcelImportWizardViewModel ExcelWizardViewModel { get; set; }
        public IDurabilityPrintViewModel PrintWizard { get; set; }
        public IDurabilityFootNotesViewModel FootNotesViewModel { get; set; }
        public IAnchorTabViewModel AnchorTabViewModel { get; set; }
        public ISheetPileTabViewModel SheetPileTabViewModel { set; get; }
        public IEPDTabViewModel EPDTabViewModel { set; get; }
        public ICorrosionTabViewModel CorrosionTabViewModel { set; get; }
        public IResultsTabViewModel ResultsTabViewModel { set; get; }
        public ISynthesisTabViewModel SynthesisTabViewModel { get; set; }
        public ISummaryTabViewModel SummaryTabViewModel { get; set; }
        public IChartsTabViewModel ChartsTabViewModel { get; set; }
        public IDurabilityCalculationProvider DurabilityCalculationProvider { get; set; }
        public IDurabilityExcelProvider ExcelProvider { get; set; }
        public IPelviRenProvider PelviRenProvider { get; set; }
        public IDurabilityBusinessIntegrityRulesProvider BusinessIntegrityRules { get; set; }

        #region Commands

        /// <summary>
        /// Backing field for the lazily built command below. Each command in this region is created
        /// on its first get and the same instance is returned afterwards.
        /// </summary>
        private ICommand _openUserManual;

        public ICommand OpenUserManual
        {
            get
            {
                if (_openUserManual == null)
                {
                    _openUserManual = new RelayCommand(() =>
                    {
                        OpenManual("Durability_Part_A_User_manual.pdf");
                    }, false);
                }

                return _openUserManual;
            }
        }

        private ICommand _openTechnicalManual;

        public ICommand OpenTechnicalManual
        {
            get
            {
                if (_openTechnicalManual == null)
                {
                    _openTechnicalManual = new RelayCommand(() =>
                    {
                        OpenManual("Durability_Part_B_Technical_manual.pdf");
                    }, false);
                }

                return _openTechnicalManual;
            }
        }

        ICommand _openExamples;

        public ICommand OpenExamples
        {
            get
            {
                if (_openExamples == null)
                {
                    _openExamples = new RelayCommand(() =>
                    {
                        OpenManual("Durability_Part_C_Examples.pdf");
                    }, false);
                }

                return _openExamples;
            }
        }

        private ICommand _switchToResults;

        public ICommand SwitchToResults
        {
            get
            {
                if (_switchToResults == null)
                {
                    _switchToResults = new RelayCommand(() =>
                    {
                        // SwitchToTab is inherited; it is the only way these commands change the
                        // visible tab.
                        SwitchToTab(ResultsTabViewModel);
                    }, false);
                }

                return _switchToResults;
            }
        }

        private ICommand _switchToEPD;

        public ICommand SwitchToEPD
        {
            get
            {
                if (_switchToEPD == null)
                {
                    _switchToEPD = new RelayCommand(() =>
                    {
                        SwitchToTab(EPDTabViewModel);
                    }, false);
                }

                return _switchToEPD;
            }
        }

        private ICommand _switchToAnchor;

        public ICommand SwitchToAnchor
        {
            get
            {
                if (_switchToAnchor == null)
                {
                    _switchToAnchor = new RelayCommand(() =>
                    {
                        SwitchToTab(AnchorTabViewModel);
                    }, false);
                }

                return _switchToAnchor;
            }
        }

        ICommand _switchToSynthesis;

        public ICommand SwitchToSynthesis
        {
            get
            {
                if (_switchToSynthesis == null)
                {
                    _switchToSynthesis = new RelayCommand(() =>
                    {
                        // Goes through SwitchToScenarioSynthesis, which first loads every scenario
                        // of the project into the synthesis screen.
                        SwitchToScenarioSynthesis();
                    }, false);
                }

                return _switchToSynthesis;
            }
        }

        ICommand _switchToSummary;

        public ICommand SwitchToSummary
        {
            get
            {
                if (_switchToSummary == null)
                {
                    _switchToSummary = new RelayCommand(() =>
                    {
                        SwitchToSummaryTab();
                    }, false);
                }

                return _switchToSummary;
            }
        }

        private ICommand _switchToCorrosion;

        public ICommand SwitchToCorrosion
        {
            get
            {
                if (_switchToCorrosion == null)
                {
                    _switchToCorrosion = new RelayCommand(() =>
                    {
                        SwitchToTab(CorrosionTabViewModel);
                    }, false);
                }

                return _switchToCorrosion;
            }
        }

        ICommand _switchToSheetPile;

        public ICommand SwitchToSheetPile
        {
            get
            {
                if (_switchToSheetPile == null)
                {
                    _switchToSheetPile = new RelayCommand(() =>
                    {
                        SwitchToTab(SheetPileTabViewModel);
                    }, false);
                }

                return _switchToSheetPile;
            }
        }

        ICommand _switchToCharts;

        public ICommand SwitchToCharts
        {
            get
            {
                if (_switchToCharts == null)
                {
                    _switchToCharts = new RelayCommand(() =>
                    {
                        SwitchToTab(ChartsTabViewModel);
                    }, false);
                }

                return _switchToCharts;
            }
        }

        private ICommand _deleteAnchorWallCommand;

        public ICommand DeleteAnchorWallCommand
        {
            get
            {
                if (_deleteAnchorWallCommand == null)
                {
                    _deleteAnchorWallCommand = new RelayCommand(() =>
                    {
                        // Enabled only while the scenario has an anchor wall. Update calls
                        // RaiseCanExecuteChanged on this command and on the add command.
                        DeleteAnchorWall();
                    }, () => IsAnchorWallPresent);
                }

                return _deleteAnchorWallCommand;
            }
        }

        private ICommand _addAnchorWallCommand;

        public ICommand AddAnchorWallCommand
        {
            get
            {
                if (_addAnchorWallCommand == null)
                {
                    _addAnchorWallCommand = new RelayCommand(() =>
                    {
                        // Enabled only while no anchor wall is present, the opposite of the delete
                        // command, so at any moment only one of the two is enabled.
                        AddAnchorWall();
                    }, () => !IsAnchorWallPresent);
                }

                return _addAnchorWallCommand;
            }
        }

        private ICommand _importCommand;

        public ICommand ImportCommand
        {
            get
            {
                if (_importCommand == null)
                {
                    // The command parameter is the window used as owner for the file and error
                    // dialogs opened by Import.
                    _importCommand = new RelayCommand<Window>(x =>
                    {
                        Import(x);
                    }, false);
                }

                return _importCommand;
            }
        }

        private ICommand _importPelviRenCommand;

        public ICommand ImportPelviRenCommand
        {
            get
            {
                if (_importPelviRenCommand == null)
                {
                    _importPelviRenCommand = new RelayCommand<Window>(x =>
                    {
                        ImportPelviRen(x);
                    }, false);
                }

                return _importPelviRenCommand;
            }
        }

        protected ICommand _changeToHeadWall;

        /// <summary>
        /// Same lazy caching as the commands above, written with the null-coalescing operator. The
        /// field is protected, so a subclass can assign its own command first.
        /// </summary>
        public ICommand ChangeToHeadWall => _changeToHeadWall ??
                                            (_changeToHeadWall = new RelayCommand(
                                                () =>
                                                {
                                                    ChangeWall(WallDisplayType.HeadWall);
                                                }, false));

        protected ICommand _changeToAnchorWall;

        public ICommand ChangeToAnchorWall => _changeToAnchorWall ??
                                              (_changeToAnchorWall = new RelayCommand(
                                                  () =>
                                                  {
                                                      ChangeWall(WallDisplayType.AnchorWall);
                                                  }, false));

        protected ICommand _onLoadedCommand;

        /// <summary>
        /// Runs OnLoaded synchronously on the calling thread, not through a BackgroundWorker.
        /// </summary>
        public ICommand OnLoadedCommand => _onLoadedCommand ??
                                           (_onLoadedCommand = new RelayCommand(OnLoaded, false));

        private ICommand _changeDesignApproachCommand;

        public ICommand ChangeDesignApproachCommand
        {
            get
            {
                if (_changeDesignApproachCommand == null)
                {
                    // The command parameter is the calculation method to switch to. The actual
                    // switch happens only after the confirmation dialog in ChangeDesignApproach.
                    _changeDesignApproachCommand = new RelayCommand<CalculationMethod>(x =>
                    {
                        ChangeDesignApproach(x);
                    }, false);
                }

                return _changeDesignApproachCommand;
            }
        }

        #endregion

        #region Methods

        public override void ChangeScenario(IScenario scenario)
        {
            base.ChangeScenario(scenario);
        }

        /// <summary>
        /// A new scenario comes from the data provider when IsNewScenario is set; otherwise it is a
        /// copy of the current one. Only the new-scenario case resets the tabs, so a copy keeps the
        /// tab state it started from.
        /// </summary>
        protected override void OnCreateScenario(CreateScenarioMessage x)
        {
            IDurabilityScenario newScenario;
            if (ScenarioViewModel.IsNewScenario)
            {
                newScenario = _dataProvider.GetScenario(_scenarioManager as IDurabilityProject);
            }
            else
            {
                newScenario = CurrentScenario.CopyFrom();
            }

            newScenario.Description = x.Description;
            // The scenario becomes current before it is added to the manager, and LoadScenario
            // below runs on that current scenario.
            _scenarioManager.CurrentScenario = newScenario;
            _scenarioManager.Add(newScenario);
            if (ScenarioViewModel.IsNewScenario)
            {
                ResetValues();
            }

            LoadScenario(_scenarioManager.CurrentScenario);
            RaisePropertyChanged("CurrentScenario");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioListViewModel");
        }

        /// <summary>
        /// Makes the scenario current, applies the integrity rules in the current unit system and
        /// syncs the tabs. It then selects the anchor sub-tab and the head wall; ChangeWall syncs
        /// again and starts a Calculate.
        /// </summary>
        protected override void LoadScenario(IDurabilityScenario scenario)
        {
            Logging.Trace("Loading Scenario " + scenario.ToString());
            _scenarioManager.CurrentScenario = scenario;
            
            BusinessIntegrityRules.CheckScenario(_scenarioManager.CurrentScenario, UndoRedoViewModel.CurrentSystemUnit);
            SyncWithModel();

            // SyncWithModel does not include the EPD tab, so a scenario load syncs it here
            // explicitly.
            this.EPDTabViewModel.SyncWithModel();
            AnchorTabViewModel.IsAnchorSubTabSelected = true;
            ChangeWall(WallDisplayType.HeadWall);

            // Clearing undo/redo after the load stops an undo from reaching back into the previous
            // scenario.
            ClearUndoRedo();
            RaisePropertyChanged("CurrentScenario");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioListViewModel");
        }

        public void OnDataChanged(OnDataChangedMessage message)
        {
            DataChanged();
        }

        public void OnAnchorDataChanged(OnAnchorDataChangedMessage message)
        {
            DataChanged();
        }

        /// <summary>
        /// Every data edit takes this path: the main view model is notified, the project is flagged
        /// as changed and a full recalculation starts.
        /// </summary>
        private void DataChanged()
        {
            Messenger.Send<OnDataChangedMessage, IMainViewModel>(new OnDataChangedMessage());
            ProjectHasChanged = true;
            Calculate();
        }

        public bool IsCalculationFinished { get; set; }

        /// <summary>
        /// Starts a new calculation run. CancelAsync only raises CancellationPending on older busy
        /// workers; each of them finishes its current step, reports itself cancelled and skips the
        /// completion step. Example: edit A starts worker 1; edit B cancels worker 1 and starts
        /// worker 2; only worker 2 refreshes the progress bar, the anchor tab and the view.
        /// DispatchResult runs inside DoWork, so the wall results of worker 1 still reach the
        /// results tab.
        /// </summary>
        public override void Calculate()
        {
            _workers.ForEach(x =>
            {
                if (x.IsBusy)
                {
                    x.CancelAsync();
                }
            });
            var worker = new BackgroundWorker();
            _workers.Add(worker);
            // The levels are read here, on the UI thread: the drawing cut sorts the scenario's list in place.
            var anchors = CurrentScenario?.Anchors.ToList();
            // Captured by both lambdas: written on the worker thread in DoWork and read in the
            // completion handler.
            OnAnchorResultsComputed anchorResults = null;
            FootNotesViewModel.ShowProgressBar = true;
            IsCalculationFinished = false;
            worker.WorkerSupportsCancellation = true;
            // Cleared for the duration of the run and set back to true only when a run completes
            // without being cancelled.
            this.SheetPileTabViewModel.SheetPilePicker.CalculationFinished = false;
            worker.DoWork += (x, y) =>
            {
                try
                {
                    // The integrity rules run again on the worker thread, before the wall
                    // calculation, for the scenario that is current at that moment.
                    BusinessIntegrityRules.CheckScenario(_scenarioManager.CurrentScenario, UndoRedoViewModel.CurrentSystemUnit);
                    // Cancellation is checked only between the steps; a step that has started runs
                    // to its end.
                    if (!worker.CancellationPending)
                    {
                        LaunchCalculation();
                    }

                    if (!worker.CancellationPending)
                    {
                        anchorResults = LaunchAnchorCalculation(anchors);
                    }

                    // A cancel request arriving at any point during DoWork marks the whole run as
                    // cancelled.
                    y.Cancel = worker.CancellationPending;
                }
                catch (Exception e)
                {
                    // An exception is logged and reported as a cancellation. The completion step
                    // is then skipped, so the progress bar stays as it was until a later run
                    // completes.
                    y.Cancel = true;
                    Logging.Error("Crash during calculation msg : " + e.Message);
                    Logging.Error("Crash during calculation stack : " + e.StackTrace);
                }
            };

            worker.RunWorkerCompleted += (x, y) =>
            {
                // The worker is removed whether or not it was cancelled, so _workers holds only
                // runs that have not finished.
                _workers.Remove(worker);
                if (y.Cancelled)
                {
                    return;
                }

                IsCalculationFinished = true;
                FootNotesViewModel.ShowProgressBar = false;
                this.SheetPileTabViewModel.SheetPilePicker.CalculationFinished = true;
                // Null when the anchor step was skipped or returned early; the anchor tab then
                // keeps its earlier results.
                if (anchorResults != null)
                {
                    AnchorTabViewModel.SaveResults(anchorResults);
                }
                Update();
                // After a completed run, both walls' pickers have their HasSSPChanged flag
                // cleared; a wall or picker that is missing is skipped.
                if (_scenarioManager?.CurrentScenario?.HeadWall?.MainPicker != null)
                    _scenarioManager.CurrentScenario.HeadWall.MainPicker.HasSSPChanged = false;
                if (_scenarioManager?.CurrentScenario?.AnchorWall?.MainPicker != null)
                    _scenarioManager.CurrentScenario.AnchorWall.MainPicker.HasSSPChanged = false;
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Checks whether the wall held in _wall can be calculated; the reasons it cannot are
        /// collected in lResult. In anchor mode the computation goes ahead even when the check
        /// fails, and ComputeCalculation also skips its own error branch in that mode.
        /// </summary>
        private void LaunchCalculation()
        {
            Logging.Trace("Starting Durability calculation");
            List<string> lResult = null;
            if (CurrentScenario == null || DurabilityCalculationProvider == null)
            {
                return;
            }

            bool isCalculationPossible = DurabilityCalculationProvider.IsCalculationPossible(_scenarioManager.CurrentScenario, _wall,
                UndoRedoViewModel.CurrentSystemUnit,
                out lResult);
            // The class 4 warning footnote is sent only when the check fails, the section's
            // ClassIni is 4 and ReduceFyForClass3 is off.
            if (!isCalculationPossible && _wall.MainPicker.SheetSection != null && _wall.MainPicker.SheetSection.ClassIni == 4 && !_wall.ReduceFyForClass3)
            {
                Messenger.Send(new FootNoteMessage("IncorrectClass4", FootNoteType.Warning), RegisterToken.Durability);
            }

            if (!isCalculationPossible && !ConfigurationHandler.DurabilityIsAnchorMode)
            {
                DispatchResult(new OnResultsComputed(ResultsComputationType.ErrorDisplayWarningMessages, null, null,
                    lResult));
                // Setting ShowResults to false moves the view off the results or summary tab if
                // one of them is showing.
                ShowResults = false;
            }
            else
            {
                ComputeCalculation();
            }

            Logging.Trace("Ending Durability calculation");
        }

        /// <summary>
        /// Runs the anchor checks of the current scenario the way LaunchCalculation runs the wall
        /// checks: every anchor level is checked, then, for the eccentric method, the head wall is
        /// checked at its load points against the eccentric sheet pile checks of those levels. Both
        /// result lists are returned for the anchor tab.
        /// </summary>
        private OnAnchorResultsComputed LaunchAnchorCalculation(List<IAnchorage> anchors)
        {
            Logging.Trace("Starting anchor calculation");
            if (CurrentScenario == null || AnchorProvider == null)
            {
                return null;
            }

            // The scenario is read from the manager, but the levels come from the anchors
            // argument, which Calculate copied on the UI thread.
            var scenario = _scenarioManager.CurrentScenario;
            var anchorageResults = new List<IAnchorageCheck>();
            var levelChecks = new List<IAbstractEccentricSheetPileAnchorageItemsCheck>();
            foreach (var anchorage in anchors)
            {
                // A check that is not possible still carries its errors, which the anchor tab shows.
                var check = AnchorProvider.ComputeAnchorage(scenario, anchorage, out bool isOk);
                anchorageResults.Add(check);
                // Only an eccentric head wall item check with a non-null SheetPileCheck adds a
                // level check. A null check is still added to anchorageResults.
                if (check?.HeadWallAnchorItemsCheck is IAbstractEccentricAnchorageItemsCheck eccentricCheck && eccentricCheck.SheetPileCheck != null)
                {
                    levelChecks.Add(eccentricCheck.SheetPileCheck);
                }
            }

            List<IEccentricSheetPileAtSomePointCheck> loadResults = null;
            // For any other method loadResults stays null and the results message carries no
            // load-point checks.
            if (scenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric)
            {
                loadResults = AnchorProvider.ComputeEccentricAtSomePoints(scenario, scenario.HeadWall, levelChecks);
            }

            Logging.Trace("Ending anchor calculation");
            return new OnAnchorResultsComputed(anchorageResults, loadResults);
        }

        /// <summary>
        /// Turns the provider's load results into view models and builds one summary row from them.
        /// Disabled loads are skipped. For ASD the summary Sf is the smallest Sf; for any other
        /// method it is the largest. Example: ASD with enabled Sf values 1.8 and 1.5 and a disabled
        /// 0.9 gives 1.5. EC3 with 0.7 and 0.9 gives 0.9.
        /// </summary>
        public void ComputeCalculation()
        {

            List<LoadResultViewModel> list = null;
            var summaryResultViewModel = new LoadResultViewModel(Messenger);
            var lResult = new List<string>();
            // Compute appends its messages to lResult. Any message outside anchor mode turns the
            // whole run into an error display.
            var loadResults = DurabilityCalculationProvider.Compute(_scenarioManager.CurrentScenario, _wall, lResult);
            if (lResult.Count > 0 && !ConfigurationHandler.DurabilityIsAnchorMode)
            {
                DispatchResult(new OnResultsComputed(ResultsComputationType.ErrorDisplayWarningMessages, null, null,
                    lResult));
                ShowResults = false;
                return;
            }



            ShowResults = true;
            list = loadResults.ConvertAll(LoadResultExtension.MapBack);

            // These starting values make the first enabled load set the summary Sf. The Needed
            // flags start false and are OR-ed, so a check counts as needed if any enabled load
            // needs it.
            summaryResultViewModel.Sf = CalculationMethod == CalculationMethod.ASD ? double.MaxValue : double.MinValue;
            summaryResultViewModel.CalculationMethod = CalculationMethod;
            summaryResultViewModel.IsBendingNeeded = false;
            summaryResultViewModel.IsBendingShearNeeded = false;
            summaryResultViewModel.IsWebShearBucklingNeeded = false;
            summaryResultViewModel.IsBucklingNeeded = false;
            summaryResultViewModel.IsBendingAxialNeeded = false;
            summaryResultViewModel.IsBendingShearAndAxialNeeded = false;
            bool isOneCalculation = true;
            int isAllDisable = 0;
            for (int i = 0; i < list.Count; i++)
            {
                // The project context is set on every row, disabled rows included, before the
                // disabled test.
                list[i].SetProjectContext(_scenarioManager);
                if (list[i].IsDisabled)
                {
                    isAllDisable++;
                    continue;
                }
                // Stays true only if every enabled load reports a valid computation.
                isOneCalculation &= list[i].IsComputationValid;
                summaryResultViewModel.Sf = CalculationMethod == CalculationMethod.ASD
                    ? Math.Min(summaryResultViewModel.Sf, list[i].Sf)
                    : Math.Max(summaryResultViewModel.Sf, list[i].Sf);
                summaryResultViewModel.IsBendingOk &= list[i].IsBendingOk;
                summaryResultViewModel.IsBendingAndShearOk &= list[i].IsBendingAndShearOk;
                summaryResultViewModel.IsWebShearBucklingOk &= list[i].IsWebShearBucklingOk;
                summaryResultViewModel.IsBucklingOk &= list[i].IsBucklingOk;
                summaryResultViewModel.IsBendingAxialOk &= list[i].IsBendingAxialOk;
                summaryResultViewModel.IsBendingShearAndAxialOk &= list[i].IsBendingShearAndAxialOk;
                summaryResultViewModel.IsAsdValid &= list[i].IsAsdValid;
                summaryResultViewModel.IsBendingNeeded |= list[i].IsBendingNeeded;
                summaryResultViewModel.IsBendingShearNeeded |= list[i].IsBendingShearNeeded;
                summaryResultViewModel.IsWebShearBucklingNeeded |= list[i].IsWebShearBucklingNeeded;
                summaryResultViewModel.IsBucklingNeeded |= list[i].IsBucklingNeeded;
                summaryResultViewModel.IsBendingAxialNeeded |= list[i].IsBendingAxialNeeded;
                summaryResultViewModel.IsBendingShearAndAxialNeeded |= list[i].IsBendingShearAndAxialNeeded;
            }

            // Also true for an empty list, where 0 equals 0. The summary Sf then becomes 999 and
            // the results are sent with warnings.
            if (isAllDisable == list.Count)
            {
                summaryResultViewModel.Sf = 999;
                isOneCalculation = false;
            }

            if (!isOneCalculation)
            {
                DispatchResult(new OnResultsComputed(ResultsComputationType.DisplayWarningMessages, list,
                    summaryResultViewModel, null));
            }
            else
            {
                DispatchResult(new OnResultsComputed(ResultsComputationType.DisplayResults, list,
                    summaryResultViewModel, null));
            }

        }

        /// <summary>
        /// A null or empty project is rejected with an error dialog and the current project stays
        /// loaded. Otherwise the first scenario becomes current. Unlike SetProject, this path does
        /// not call ResetValues.
        /// </summary>
        public override void LoadProject(IScenarioManager<IDurabilityScenario> project)
        {
            if (project?.Scenarios == null || project.Scenarios.Count <= 0)
            {
                Messenger.Send(
                    new OnErrorDialogMessage(LanguageProvider.Get("ErrorNoScenarioInProject"), null));

                return;
            }

            project.CurrentScenario = project.Scenarios[0];
            SetProjectContext(project);
            LoadScenario(_scenarioManager.Scenarios[0]);
            // The synthesis screen lists every scenario, so it is reloaded only when it is the
            // visible tab.
            if (CurrentViewModel != null && CurrentViewModel == this.SynthesisTabViewModel)
            {
                this.SynthesisTabViewModel.LoadScreen(this._scenarioManager.Scenarios);
            }

            RaisePropertyChanged("CurrentScenario");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioListViewModel");
            if (!ConfigurationHandler.DurabilityIsAnchorMode)
            {
                SwitchToTab(SheetPileTabViewModel);
            }
        }

        protected override  void Export()
        {

        }

        /// <summary>
        /// Reads DialogResult and DialogFileName right after Send, so the dialog handler must set
        /// them before Send returns. The AM2 filter limits the picker to PelviRen project files.
        /// </summary>
        protected void ImportPelviRen(Window parent)
        {
            Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.OpenFile,
                "PelviRen Project file (*.AM2)|*.AM2", ""));
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            IDurabilityProject outputProject = null;
            List<string> lockedSectionNames;
            try
            {
                Logging.Trace("Loading PelviRen project file " + DialogFileName);
                // Load returns the names of locked sections. ProjectHasChanged is set before those
                // names are checked.
                lockedSectionNames = PelviRenProvider.Load(DialogFileName, out outputProject);
                ProjectHasChanged = true;
                RaisePropertyChanged("ProjectHasChanged");
                Messenger.Send<OnDataChangedMessage, IMainViewModel>(new OnDataChangedMessage());
                Logging.Trace("Successfully loaded project file " + DialogFileName);
            }
            catch (Exception ex)
            {
                Messenger.Send(new OnErrorDialogMessage(ex.Message, parent));
                Logging.Trace(ex.Message);
                return;
            }

            // The loaded project is applied only when no section is locked. Otherwise the locked
            // names are shown one per line and the current project stays.
            if (lockedSectionNames == null || lockedSectionNames.Count == 0)
            {
                SetProject(outputProject, parent);
                Update();
            }
            else
            {
                Messenger.Send(new OnWarningDialogMessage(lockedSectionNames.ToMultiLineString(), parent));
            }
        }

        /// <summary>
        /// Opens the Excel wizard as a dialog and goes on only if the wizard was validated. The
        /// anchor wall file is passed only when ImportAnchorWall is set, together with the wizard's
        /// _offset.
        /// </summary>
        protected void Import(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(ExcelWizardViewModel, parent, true, false));
            if (!ExcelWizardViewModel.IsValidated)
            {
                return;
            }

            IDurabilityProject outputProject = null;
            try
            {
                Logging.Trace("Loading Excel file Head wall : " + ExcelWizardViewModel.HeadWallFileName +
                              ", Anchor wall : " + ExcelWizardViewModel.AnchorWallFileName);
                bool isLoadSuccessful = ExcelProvider.Load(ExcelWizardViewModel.HeadWallFileName,
                    ExcelWizardViewModel.ImportAnchorWall ? ExcelWizardViewModel.AnchorWallFileName : null,
                    ExcelWizardViewModel._offset, out outputProject);

                // A load that returns false ends the import silently, with no dialog and no change
                // to the project.
                if (!isLoadSuccessful)
                {
                    return;
                }
                ProjectHasChanged = true;
                RaisePropertyChanged("ProjectHasChanged");
                Messenger.Send<OnDataChangedMessage, IMainViewModel>(new OnDataChangedMessage());
                Logging.Trace("Successfully loaded Excel file " + DialogFileName);
            }
            catch (Exception ex)
            {
                Messenger.Send(new OnErrorDialogMessage(ex.Message, parent));
                Logging.Trace(ex.Message);
                return;
            }

            // Unlike the PelviRen import, no Update call follows SetProject here.
            SetProject(outputProject, parent);
        }

        /// <summary>
        /// Applies an imported project. SetProjectContext comes first so the tabs point at the new
        /// manager, then ResetValues clears the state left by the old project, then the first
        /// scenario is loaded.
        /// </summary>
        private void SetProject(IDurabilityProject project, Window parent)
        {
            if (project?.Scenarios == null || project.Scenarios.Count <= 0)
            {
                Messenger.Send(
                    new OnErrorDialogMessage(LanguageProvider.Get("ErrorNoScenarioInProject"), parent));
                return;
            }

            project.CurrentScenario = project.Scenarios[0];
            SetProjectContext(project);
            ResetValues();
            LoadScenario(_scenarioManager.Scenarios[0]);
            if (CurrentViewModel != null && CurrentViewModel == this.SynthesisTabViewModel)
            {
                this.SynthesisTabViewModel.LoadScreen(this._scenarioManager.Scenarios);
            }

            RaisePropertyChanged("CurrentScenario");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioListViewModel");
            if (!ConfigurationHandler.DurabilityIsAnchorMode)
            {
                SwitchToTab(SheetPileTabViewModel);
            }
        }

        /// <summary>
        /// After the base unit change, a warning footnote is posted on the durability token.
        /// </summary>
        protected override void ChangeUnitSystem(UnitSystem system)
        {
            base.ChangeUnitSystem(system);
            Messenger.Send(new FootNoteMessage("ChangeUnitSystemMessage", FootNoteType.Warning), RegisterToken.Durability);
        }

        /// <summary>
        /// The print wizard is opened as a dialog owned by the given window.
        /// </summary>
        protected override void Print(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(PrintWizard, parent, true, true));
        }

        /// <summary>
        /// Yes replaces the loads of both walls with one new default load each. Cancel cancels the
        /// change entirely. Any other answer keeps the loads but still switches the method. The
        /// AnchorWall loads are reset even when no anchor wall is present.
        /// </summary>
        private void ChangeDesignApproach(CalculationMethod method)
        {
            // As in the import methods, DialogResult is read right after Send returns.
            Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("AskResetAllActions"), true));
            if (DialogResult == DialogResult.Yes)
            {
                this._scenarioManager.CurrentScenario.HeadWall.Loads.Clear();
                this._scenarioManager.CurrentScenario.HeadWall.Loads.Add(_dataProvider.Get<ILoads>());
                this._scenarioManager.CurrentScenario.AnchorWall.Loads.Clear();
                this._scenarioManager.CurrentScenario.AnchorWall.Loads.Add(_dataProvider.Get<ILoads>());
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            // The CalculationMethod setter sends a data-change message when the value differs, and
            // that message triggers a recalculation. The sync below redraws the drawing cut, which
            // sorts the wall's lists while that run reads them, so the run is started again after it.
            CalculationMethod = method;
            SyncWithModel();
            Update();
            Calculate();
        }

        /// <summary>
        /// Reruns the full calculation after the base class has applied the new language.
        /// </summary>
        protected override void ChangeLanguage(LanguageViewModel languageDisplayed)
        {
            base.ChangeLanguage(languageDisplayed);
            Calculate();
        }

        private void SwitchToSummaryTab()
        {
            SwitchToTab(SummaryTabViewModel);
        }


        /// <summary>
        /// Loads every scenario before the switch so the synthesis screen reflects the current
        /// scenario list.
        /// </summary>
        private void SwitchToScenarioSynthesis()
        {
            this.SynthesisTabViewModel.LoadScreen(this._scenarioManager.Scenarios);
            SwitchToTab(SynthesisTabViewModel);
        }

        #endregion

        #region Properties

        /// <summary>
        /// "Sf" for ASD and "Uf" for any other method; the ASD summary takes the minimum and the
        /// others the maximum.
        /// </summary>
        public string SecurityFactorTitle
        {
            get => CalculationMethod == CalculationMethod.ASD ? "Sf" : "Uf";
        }

        public string SummaryTitle
        {
            // Fills the localized "Summary" template with the factor label, for example with "Sf"
            // under ASD.
            get => string.Format(LanguageProvider.Get("Summary"), SecurityFactorTitle);
        }

        /// <summary>
        /// Refreshes only the two titles; the ChangeLanguage override is what triggers a
        /// recalculation.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("SummaryTitle");
        }

        /// <summary>
        /// Stores the displayed wall on the manager, resyncs the tabs from it and recalculates.
        /// Used by the wall commands, LoadScenario and adding or removing the anchor wall.
        /// </summary>
        private void ChangeWall(WallDisplayType wallDisplayType)
        {
            _scenarioManager.WallDisplayType = wallDisplayType;
            SyncWithModel();
            Calculate();
        }

        #endregion

        #region Interface implementation

        /// <summary>
        /// The base class receives the manager before the tabs, the scenario view model and the
        /// print wizard. The footnotes and Excel wizard view models are not given it here.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            SheetPileTabViewModel.SetProjectContext(project);
            CorrosionTabViewModel.SetProjectContext(project);
            ResultsTabViewModel.SetProjectContext(project);
            AnchorTabViewModel.SetProjectContext(project);
            SynthesisTabViewModel.SetProjectContext(project);
            SummaryTabViewModel.SetProjectContext(project);
            ChartsTabViewModel.SetProjectContext(project);
            EPDTabViewModel.SetProjectContext(project);
            ScenarioViewModel.SetProjectContext(project);
            PrintWizard.SetProjectContext(project);
        }

        /// <summary>
        /// Clears the eight tabs and the scenario view model; the wizards and footnotes keep their
        /// state.
        /// </summary>
        public override void ResetValues()
        {
            SheetPileTabViewModel.ResetValues();
            CorrosionTabViewModel.ResetValues();
            ResultsTabViewModel.ResetValues();
            AnchorTabViewModel.ResetValues();
            SynthesisTabViewModel.ResetValues();
            SummaryTabViewModel.ResetValues();
            ChartsTabViewModel.ResetValues();
            EPDTabViewModel.ResetValues();
            ScenarioViewModel.ResetValues();
        }

        public override void CloseHelpPopups()
        {

            SheetPileTabViewModel.CloseHelpPopups();
            CorrosionTabViewModel.CloseHelpPopups();
            ResultsTabViewModel.CloseHelpPopups();
            AnchorTabViewModel.CloseHelpPopups();
            SynthesisTabViewModel.CloseHelpPopups();
            SummaryTabViewModel.CloseHelpPopups();
            ChartsTabViewModel.CloseHelpPopups();
            
        }

        /// <summary>
        /// Pulls each listed view model's state from the current scenario; LoadScenario syncs the
        /// EPD tab separately.
        /// </summary>
        public override void SyncWithModel()
        {
            SheetPileTabViewModel.SyncWithModel();
            CorrosionTabViewModel.SyncWithModel();
            ResultsTabViewModel.SyncWithModel();
            AnchorTabViewModel.SyncWithModel();
            SynthesisTabViewModel.SyncWithModel();
            SummaryTabViewModel.SyncWithModel();
            ChartsTabViewModel.SyncWithModel();
            ScenarioViewModel.SyncWithModel();
        }

        /// <summary>
        /// Refreshes the bindings after a calculation, an import or a scenario change. Only the
        /// visible tab gets Update. Raising ShowEPD makes the view read its getter, which can
        /// switch away from the EPD tab.
        /// </summary>
        public override void Update()
        {
            base.Update();
            ScenarioViewModel.Update();
            RaisePropertyChanged("ShowResults");
            RaisePropertyChanged("ShowEPD");
            CurrentViewModel.Update();
            RaisePropertyChanged("ProjectHasChanged");
            RaisePropertyChanged("Tabs");
            RaisePropertyChanged("IsSheetPileTabSelected");
            RaisePropertyChanged("ShowWallButtons");
            RaisePropertyChanged("IsHeadWallSelected");
            RaisePropertyChanged("IsHeadWallEnabled");
            RaisePropertyChanged("IsAnchorWallEnabled");
            RaisePropertyChanged("IsEC3Method");
            RaisePropertyChanged("CalculationMethod");
            RaisePropertyChanged("SummaryTitle");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioViewModel");
            RaisePropertyChanged("ScenarioListViewModel");
            RaisePropertyChanged("IsAnchorWallPresent");
            (_deleteAnchorWallCommand as RelayCommand)?.RaiseCanExecuteChanged();
            (_addAnchorWallCommand as RelayCommand)?.RaiseCanExecuteChanged();
            RaisePropertyChanged("IsCalculationFinished");
            ScenarioViewModel.Update();
            FootNotesViewModel.Update();
        }

        /// <summary>
        /// Records the result type on the current scenario, then informs the results tab and the
        /// sheet pile indicator. When reached through Calculate, this runs inside DoWork, off the
        /// UI thread.
        /// </summary>
        public void DispatchResult(OnResultsComputed results)
        {
            _scenarioManager.CurrentScenario.ResultType = results.ResultsComputationType;
            ResultsTabViewModel.ResultsComputed(results);
            SheetPileTabViewModel.ResultsIndicator.OnResultsComputed(results);
        }

        /// <summary>
        /// Performs the same steps as one Calculate run, but synchronously. It passes the live
        /// Anchors list rather than a copy and does not touch the progress bar or the HasSSPChanged
        /// flags.
        /// </summary>
        private void OnLoaded()
        {
            BusinessIntegrityRules.CheckScenario(_scenarioManager.CurrentScenario, UndoRedoViewModel.CurrentSystemUnit);
            LaunchCalculation();
            var anchorResults = LaunchAnchorCalculation(CurrentScenario?.Anchors);
            if (anchorResults != null)
            {
                AnchorTabViewModel.SaveResults(anchorResults);
            }
            Update();
        }

        /// <summary>
        /// Yes only clears the presence flag; the anchor wall object stays on the scenario. The
        /// display then returns to the head wall, which recalculates.
        /// </summary>
        private void DeleteAnchorWall()
        {
            Messenger.Send(new OnConfirmationDialogMessage(this, LanguageProvider.Get("DeleteAnchorWallMessage"), false));
            if (DialogResult == DialogResult.Yes)
            {
                IsAnchorWallPresent = false;
                ChangeWall(WallDisplayType.HeadWall);
            }
        }

        /// <summary>
        /// Replaces any previous anchor wall with a fresh one from the data provider before showing
        /// it, so the data of a wall removed earlier is not brought back.
        /// </summary>
        private void AddAnchorWall()
        {
            _scenarioManager.CurrentScenario.AnchorWall = _dataProvider.Get<IWall>();
            IsAnchorWallPresent = true;
            ChangeWall(WallDisplayType.AnchorWall);
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Hidden on the synthesis tab and while no tab is current.
        /// </summary>
        public override bool IsScenarioMenuVisible
        {
            get { return CurrentViewModel != SynthesisTabViewModel && CurrentViewModel != null; }
        }

        public bool IsHeadWallSelected
        {
            get { return (_scenarioManager.WallDisplayType == WallDisplayType.HeadWall); }
        }

        /// <summary>
        /// Always true outside the results tab; on the results tab, true only if the head wall
        /// passes the calculation-possible check.
        /// </summary>
        public bool IsHeadWallEnabled
        {
            get
            {
                if (CurrentViewModel != ResultsTabViewModel)
                {
                    return true;
                }

                return DurabilityCalculationProvider.IsCalculationPossible(_scenarioManager.CurrentScenario,
                    _scenarioManager.CurrentScenario.HeadWall, UndoRedoViewModel.CurrentSystemUnit, out _);
            }
        }

        /// <summary>
        /// Same rule as IsHeadWallEnabled, applied to the anchor wall.
        /// </summary>
        public bool IsAnchorWallEnabled
        {
            get
            {
                if (CurrentViewModel != ResultsTabViewModel)
                {
                    return true;
                }

                return DurabilityCalculationProvider.IsCalculationPossible(_scenarioManager.CurrentScenario,
                    _scenarioManager.CurrentScenario.AnchorWall, UndoRedoViewModel.CurrentSystemUnit, out _);
            }
        }

        /// <summary>
        /// Reads false when there is no manager. The setter raises the change even when it had no
        /// manager to store the value in.
        /// </summary>
        public bool IsAnchorWallPresent
        {
            get
            {
                return _scenarioManager != null && _scenarioManager.CurrentScenario.IsAnchorWallPresent;
            }
            set
            {
                if (_scenarioManager != null)
                {
                    _scenarioManager.CurrentScenario.IsAnchorWallPresent = value;
                }
                RaisePropertyChanged("IsAnchorWallPresent");
            }
        }

        #region Tabs Display

        private bool _showResults;

        /// <summary>
        /// Raises no PropertyChanged itself; the view learns of the change from Update. Hiding the
        /// results moves the view off the results or summary tab to the sheet pile tab.
        /// </summary>
        public bool ShowResults
        {
            get { return _showResults; }
            set
            {
                if (value == _showResults)
                {
                    return;
                }

                _showResults = value;
                if (!_showResults)
                {
                    if (CurrentViewModel == ResultsTabViewModel || CurrentViewModel == SummaryTabViewModel)
                    {
                        CurrentViewModel = SheetPileTabViewModel;
                    }
                }
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is false when the head wall has no
        /// section, or when an anchor wall is present and has none. In that case the getter also
        /// leaves the EPD tab if it is showing.
        /// </summary>
        public bool ShowEPD
        {
            get
            {
                if (_scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection == null ||
                    _scenarioManager.CurrentScenario.IsAnchorWallPresent &&
                    _scenarioManager.CurrentScenario.AnchorWall.MainPicker.SheetSection == null)
                {
                    if (CurrentViewModel == EPDTabViewModel)
                    {
                        SwitchToTab(SheetPileTabViewModel);
                    }

                    return false;
                }

                return true;
            }
        }

        #endregion

        #region Calculation Method

        public string CalculationMethodTitle
        {
            get { return CalculationMethod.GetDescription(); }
        }

        /// <summary>
        /// Stored on the current scenario; setting the same value does nothing. A changed value
        /// notifies IDurabilityViewModel recipients, this instance included, which leads to
        /// DataChanged and a Calculate.
        /// </summary>
        public CalculationMethod CalculationMethod
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod; }
            set
            {
                if (_scenarioManager.CurrentScenario.CalculationMethod == value)
                {
                    return;
                }

                _scenarioManager.CurrentScenario.CalculationMethod = value;
                RaisePropertyChanged("IsEC3Method");
                RaisePropertyChanged("CalculationMethod");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        #endregion


        public bool IsSheetPileTabSelected
        {
            get { return CurrentViewModel == SheetPileTabViewModel; }
        }

        /// <summary>
        /// Read as (three tab tests) || IsInDesignMode: the wall buttons are hidden on the
        /// synthesis, anchor and EPD tabs and always shown in the designer.
        /// </summary>
        public bool ShowWallButtons
        {
            get
            {
                return CurrentViewModel != SynthesisTabViewModel && CurrentViewModel != AnchorTabViewModel &&
                    CurrentViewModel != EPDTabViewModel || IsInDesignMode;
            }
        }

        /// <summary>
        /// Every tab's ZIndex drops to 0 first, so only the chosen tab ends up on top.
        /// </summary>
        public void SetAnchorMode(bool isAnchorMode)
        {
            foreach (var tab in Tabs)
            {
                tab.ZIndex = 0;
            }

            if (isAnchorMode)
            {
                CurrentViewModel = AnchorTabViewModel;
            }
            else
            {
                CurrentViewModel = SheetPileTabViewModel;
            }

            CurrentViewModel.ZIndex = 1;
        }

        /// <summary>
        /// Read from configuration on every get; no change notification is raised for it.
        /// </summary>
        public bool IsAnchorMode
        {
            get { return ConfigurationHandler.DurabilityIsAnchorMode; }
        }

        public bool IsEC3Method
        {
            get { return CalculationMethod == CalculationMethod.EC3; }
        }

        #endregion
    }
}
