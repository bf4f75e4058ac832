/*
 * Coordinates the module's tabs, drawing cut, footnotes and wizards around one shared scenario
 * manager, and runs the calculation in the background. The constructor gives every child the same
 * project context, opens the project tab and syncs it. Data-change messages lead to validation,
 * then a background calculation whose completion handler pushes results into the result tab,
 * drawing cut and sheet pile tab before Update raises the change notifications. Loading or
 * creating a scenario resets the wall display to the head wall, returns to the project tab,
 * recalculates and clears undo/redo. Commands are created on first access and then reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Business.Shared.Validation;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Providers.File.Excel.Dralelia;
using Unity;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Logging;
using Common.Messages;
using Kernel.Dralelia.Utils;

using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Dralelia.Hydraulic;
using ViewModels.ViewModels.Dralelia.Loads;
using ViewModels.ViewModels.Dralelia.Project;
using ViewModels.ViewModels.Dralelia.Results;
using ViewModels.ViewModels.Dralelia.ScenarioSynthesis;
using ViewModels.ViewModels.Dralelia.Seismic;
using ViewModels.ViewModels.Dralelia.Shared;
using ViewModels.ViewModels.Dralelia.SheetPile;
using ViewModels.ViewModels.Dralelia.Soil;
using ViewModels.ViewModels.Shared;
using Providers.File;

namespace ViewModels.ViewModels.Dralelia
{
    /// <summary>
    /// Main ViewModel of the Dralelia module
    /// </summary>
    public class DraleliaViewModel : ParentMainModuleViewModel<IDraleliaScenario, IDraleliaViewModel>, IDraleliaViewModel
    {
        #region Commands

        /// <summary>
        /// Each help command is built the first time its getter runs and is kept in its field after
        /// that.
        /// </summary>
        private ICommand _openUserManual;
        private ICommand _openTechnicalManual;
        private ICommand _openExamples;

        /// <summary>
        /// Both export commands can execute only while IsCalculationFinished is true, so they stay
        /// disabled until a background calculation ends without error.
        /// </summary>
        private ICommand _exportToExcelCommand;
        private ICommand _exportToDurabilityCommand;

        /// <summary>
        /// Each tab command only calls SwitchToTab with its tab and can always execute.
        /// </summary>
        private ICommand _switchToProject;
        private ICommand _switchToSheetPile;
        private ICommand _switchToSoil;
        private ICommand _switchToHydraulic;
        private ICommand _switchToLoads;
        private ICommand _switchToSeismic;
        private ICommand _switchToResult;
        private ICommand _switchToScenarioSynthesis;
        protected ICommand _changeToHeadWall;
        protected ICommand _changeToAnchorWall;
        protected ICommand _onLoadedCommand;

        #endregion Commands

        #region Properties

        /// <summary>
        /// Used only by ExportToExcel to write the current scenario and its results to the file the
        /// user chose.
        /// </summary>
        public IDraleliaExcelProvider _excelProvider;
        private IExportProvider _exportProvider;
        /// <summary>
        /// LaunchCalculation replaces this with a fresh instance from the service locator each time
        /// it starts a worker, after stopping the previous instance. The worker and its completion
        /// handler read the field, not a local copy.
        /// </summary>
        private IDraleliaCalculationProvider _calculationProvider;

        /// <summary>
        /// Both wizards are opened through OnOpenDialogMessage and are included in ApplyToChildren,
        /// so they receive the project context, resets and help-popup closing.
        /// </summary>
        public IDraleliaPrintWizardViewModel PrintWizard { get; set; }
        public IExportToDurabilityWizardViewModel ExportToDurabilityWizard { get; set; }

        public IDraleliaFootNotesViewModel FootNotesViewModel { get; set; }

        #region New View Models

        /// <summary>
        /// These eight tab properties form the Tabs list in this order. ApplyToChildren also visits
        /// them in this order.
        /// </summary>
        public IDraleliaProjectTabViewModel ProjectTab { get; set; }

        public IDraleliaSheetPileTabViewModel SheetPileTab { get; set; }

        public ISoilTabViewModel SoilTab { get; set; }

        public IHydraulicTabViewModel HydraulicTab { get; set; }

        public IDraleliaLoadsTabViewModel LoadsTab { get; set; }

        public IDraleliaSeismicTabViewModel SeismicTab { get; set; }

        public IDraleliaResultTabViewModel ResultTab { get; set; }

        public IDraleliaScenarioSynthesisTabViewModel ScenarioSynthesis { get; set; }

        public IDraleliaDrawingCutViewModel DrawingCut { get; set; }

        /// <summary>
        /// Its CheckProject runs before each calculation. A DraleliaCalculationStoppedException
        /// from it blocks the run and adds a localized error to the footnotes.
        /// </summary>
        public IDraleliaBusinessIntegrityRulesProvider BusinessIntegrityRules { get; set; }

        #endregion New View Models

        /// <summary>
        /// True for both AnchoredWall and AnchorWall. A project of type AnchoredWall therefore
        /// shows the anchor wall and also the head wall (see IsHeadWallPresent).
        /// </summary>
        public bool IsAnchorWallPresent
        {
            get
            {
                return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall ||
                       _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall;
            }
        }

        /// <summary>
        /// False only for AnchorWall, where no head wall exists; every other project type has a
        /// head wall.
        /// </summary>
        public bool IsHeadWallPresent
        {
            get { return _scenarioManager.CurrentScenario.ProjectType != DraleliaProjectType.AnchorWall; }
        }

        /// <summary>
        /// The wall selector is hidden on the project, seismic, result and synthesis tabs. It shows
        /// only on the sheet pile, soil, hydraulic and loads tabs.
        /// </summary>
        public bool ShowWallButtons
        {
            get
            {
                return CurrentViewModel != ProjectTab && CurrentViewModel != SeismicTab && CurrentViewModel != ResultTab && CurrentViewModel != ScenarioSynthesis;
            }
        }

        #region Helpers

        /// <summary>
        /// Set false when a calculation starts or fails validation, and true only in the completion
        /// handler of a successful run. Being an auto-property, it raises no notification itself;
        /// the completion handler and Update raise it by name.
        /// </summary>
        public bool IsCalculationFinished { get; set; }

        /// <summary>
        /// Reflects the display type that ChangeWall stores on the scenario manager.
        /// </summary>
        public bool IsHeadWallSelected
        {
            get
            {
                return _scenarioManager.WallDisplayType == WallDisplayType.HeadWall;
            }
        }

        public bool IsSeismicEnabled
        {
            get
            {
                return _scenarioManager.CurrentScenario.SeismicCalculation;
            }
        }

        /// <summary>
        /// Always true in the designer. At run time the drawing cut is hidden only on the result
        /// and synthesis tabs.
        /// </summary>
        public bool ShowDrawingCut
        {
            get
            {
                return IsInDesignMode ||
                       (CurrentViewModel != ResultTab && CurrentViewModel != ScenarioSynthesis);
            }
        }

        /// <summary>
        /// True if the current tab is project tab. Else false;
        /// </summary>
        /// <remarks>
        /// This property is used to update always the data of project tab, during a modification.
        /// </remarks>
        public bool IsProjectTabSelected
        {
            get { return CurrentViewModel == ProjectTab; }
        }

        #endregion Helpers

        #endregion Properties
        
        /// <summary>
        /// When false, Update and ChangeLanguage skip refreshing the drawing cut even while it is
        /// shown.
        /// </summary>
        public bool UpdateDrawingCut { get; set; } = true;

        #region Constructor

        /// <summary>
        /// Only calls the base constructor, with no scenario view model and RegisterToken.All. It
        /// sets no tabs or providers and registers no messenger handlers here.
        /// </summary>
        public DraleliaViewModel()
            : base(null, RegisterToken.All)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        [InjectionConstructor]
        public DraleliaViewModel(IScenarioViewModel<IDraleliaViewModel> scenarioViewModel,
            IAboutWindowViewModel aboutWindow,
            IDraleliaFootNotesViewModel footNotesViewModel,
            IMessenger messenger,
            IDraleliaBusinessIntegrityRulesProvider businessIntegrityRules,
            IDraleliaExcelProvider excelProvider,
            IExportProvider exportProvider,
            IDraleliaCalculationProvider calculationProvider,
            IDraleliaProjectTabViewModel projectTab,
            IDraleliaSheetPileTabViewModel sheetPileTab,
            ISoilTabViewModel soilTab,
            IHydraulicTabViewModel hydraulicTab,
            IDraleliaLoadsTabViewModel loadsTab,
            IDraleliaSeismicTabViewModel seismicTab,
            IDraleliaResultTabViewModel resultTab,
            IDraleliaScenarioSynthesisTabViewModel scenarioSynthesis,
            IDraleliaPrintWizardViewModel printWizard,
            IExportToDurabilityWizardViewModel exportToDurabilityWizard,
            IDraleliaDrawingCutViewModel drawingCut)
            : base(scenarioViewModel, aboutWindow, messenger, RegisterToken.Dralelia)
        {
            // All children are assigned before anything below runs, because SetProjectContext and
            // ApplyToChildren call into every one of them.
            SheetPileTab = sheetPileTab;
            ProjectTab = projectTab;
            SoilTab = soilTab;
            HydraulicTab = hydraulicTab;
            LoadsTab = loadsTab;
            FootNotesViewModel = footNotesViewModel;
            SeismicTab = seismicTab;
            ResultTab = resultTab;
            DrawingCut = drawingCut;
            ScenarioSynthesis = scenarioSynthesis;
            PrintWizard = printWizard;
            ExportToDurabilityWizard = exportToDurabilityWizard;
            BusinessIntegrityRules = businessIntegrityRules;

            _exportProvider = exportProvider;
            _calculationProvider = calculationProvider;
            _excelProvider = excelProvider;

            // DrawingCut and the two wizards are not in Tabs, but ApplyToChildren still reaches
            // them.
            Tabs = new List<IHandleDataViewModel<IDraleliaScenario>>()
            {
                ProjectTab,
                SheetPileTab,
                SoilTab,
                HydraulicTab,
                LoadsTab,
                SeismicTab,
                ResultTab,
                ScenarioSynthesis
            };

            // The project context must be set before the properties above are read, since they
            // dereference _scenarioManager.CurrentScenario. SetProjectContext also stores that
            // manager and passes it to all children.
            ConnectToMessenger();
            SetProjectContext(_dataProvider.GetProject<IDraleliaScenario>(true));

            // The module always opens on the project tab, which is also given ZIndex 1 and becomes
            // the undo root value.
            CurrentViewModel = ProjectTab;

            CurrentViewModel.ZIndex = 1;

            UndoRootValue = CurrentViewModel;

            // Children are reset first. SyncWithModel then syncs only the current tab, which here
            // is the project tab.
            ResetValues();

            SyncWithModel();
        }
        #endregion Constructor

        #region Commands



        /// <summary>
        /// Command for help
        /// </summary>
        public ICommand OpenUserManual
        {
            get
            {
                if (this._openUserManual == null)
                {
                    this._openUserManual = new RelayCommand(() =>
                    {
                        OpenManual("Dralelia_Part_A_User_manual.pdf");
                    }, () => true);
                }
                return _openUserManual;
            }
        }

        /// <summary>
        /// Command for technical manual
        /// </summary>
        public ICommand OpenTechnicalManual
        {
            get
            {
                if (this._openTechnicalManual == null)
                {
                    this._openTechnicalManual = new RelayCommand(() =>
                    {
                        OpenManual("Dralelia_Part_B_Technical_manual.pdf");
                    }, () => true);
                }
                return _openTechnicalManual;
            }
        }

        /// <summary>
        /// Command for examples
        /// </summary>
        public ICommand OpenExamples
        {
            get
            {
                if (this._openExamples == null)
                {
                    this._openExamples = new RelayCommand(() =>
                    {
                        OpenManual("Dralelia_Part_C_Examples.pdf");
                    }, () => true);
                }
                return _openExamples;
            }
        }

        /// <summary>
        /// Command for exporting to Excel
        /// </summary>
        public ICommand ExportToExcelCommand
        {
            get
            {
                if (this._exportToExcelCommand == null)
                {
                    this._exportToExcelCommand = new RelayCommand(() =>
                    {
                        ExportToExcel();
                    }, () => IsCalculationFinished);
                }
                return _exportToExcelCommand;
            }
        }

        /// <summary>
        /// Command for exporting to Durability
        /// </summary>
        public ICommand ExportToDurabilityCommand
        {
            get
            {
                if (this._exportToDurabilityCommand == null)
                {
                    // The command parameter is the owner window for the durability wizard dialog.
                    this._exportToDurabilityCommand = new RelayCommand<Window>(x =>
                    {
                        ExportToDurability(x);
                    }, x => IsCalculationFinished);
                }
                return _exportToDurabilityCommand;
            }
        }

        public ICommand SwitchToProject
        {
            get
            {
                if (this._switchToProject == null)
                {
                    this._switchToProject = new RelayCommand(() =>
                    {
                        SwitchToTab(ProjectTab);
                    }, () => true);
                }
                return _switchToProject;
            }
        }

        public ICommand SwitchToSheetPile
        {
            get
            {
                if (this._switchToSheetPile == null)
                {
                    this._switchToSheetPile = new RelayCommand(() =>
                    {
                        SwitchToTab(SheetPileTab);
                    }, () => true);
                }
                return _switchToSheetPile;
            }
        }

        public ICommand SwitchToSoil
        {
            get
            {
                if (this._switchToSoil == null)
                {
                    this._switchToSoil = new RelayCommand(() =>
                    {
                        SwitchToTab(SoilTab);
                    }, () => true);
                }
                return _switchToSoil;
            }
        }

        public ICommand SwitchToHydraulic
        {
            get
            {
                if (this._switchToHydraulic == null)
                {
                    this._switchToHydraulic = new RelayCommand(() =>
                    {
                        SwitchToTab(HydraulicTab);
                    }, () => true);
                }
                return _switchToHydraulic;
            }
        }

        public ICommand SwitchToLoads
        {
            get
            {
                if (this._switchToLoads == null)
                {
                    this._switchToLoads = new RelayCommand(() =>
                    {
                        SwitchToTab(LoadsTab);
                    }, () => true);
                }
                return _switchToLoads;
            }
        }

        public ICommand SwitchToSeismic
        {
            get
            {
                if (this._switchToSeismic == null)
                {
                    this._switchToSeismic = new RelayCommand(() =>
                    {
                        SwitchToTab(SeismicTab);
                    }, () => true);
                }
                return _switchToSeismic;
            }
        }

        public ICommand SwitchToResult
        {
            get
            {
                if (this._switchToResult == null)
                {
                    this._switchToResult = new RelayCommand(() =>
                    {
                        SwitchToTab(ResultTab);
                    }, () => true);
                }
                return _switchToResult;
            }
        }

        public ICommand SwitchToScenarioSynthesis
        {
            get
            {
                if (this._switchToScenarioSynthesis == null)
                {
                    this._switchToScenarioSynthesis = new RelayCommand(() =>
                    {
                        SwitchToTab(ScenarioSynthesis);
                    }, () => true);
                }
                return _switchToScenarioSynthesis;
            }
        }

        public ICommand ChangeToHeadWall
        {
            get 
            { 
                // The ?? assignment creates the command once and returns the cached one on later
                // reads.
                return _changeToHeadWall ?? (_changeToHeadWall = new RelayCommand(
                    () =>
                    {
                        ChangeWall(WallDisplayType.HeadWall);
                    }, () => true)); 
            }
        }

        public ICommand ChangeToAnchorWall
        {
            get { 
                return _changeToAnchorWall ?? (
                    _changeToAnchorWall = new RelayCommand(() =>
                    {
                        ChangeWall(WallDisplayType.AnchorWall);
                    }, () => true)); 
            }
        }

        public ICommand OnLoadedCommand
        {
            get
            {
                // OnLoaded is passed as a method group; it runs the first calculation and then
                // refreshes the bindings.
                return _onLoadedCommand ?? (_onLoadedCommand = new RelayCommand(OnLoaded, () => true));
            }
        }
        
        #endregion Commands

        #region Private Methods

        /// <summary>
        /// The display type is stored first, so the current tab's sync and the IsHeadWallSelected
        /// notification raised by Update both see the new wall.
        /// </summary>
        private void ChangeWall(WallDisplayType wallDisplayType)
        {
            _scenarioManager.WallDisplayType = wallDisplayType;

            SyncWithModel();
            Update();
        }

        /// <summary>
        /// Starts a calculation without waiting for it; Update runs right away while the worker may
        /// still be computing.
        /// </summary>
        private void OnLoaded()
        {
            LaunchCalculation();
            Update();
        }

        #endregion Private Methods

        #region Calculation
        /// <summary>
        /// Runs the same path as LaunchCalculation but with no follow-up action.
        /// </summary>
        public override void Calculate()
        {
            LaunchCalculation();
        }

        /// <summary>
        /// Validation has two stages: the business integrity check, which signals failure by
        /// throwing, and DraleliaScenarioValidatable, which collects errors. Only when both pass is
        /// a BackgroundWorker started. The optional action runs synchronously on failure, or after
        /// the result handler when a worker was started.
        /// </summary>
        public void LaunchCalculation(Action toDoAfterCalculation = null)
        {
            // we first validate the parameters before launching the computation
            bool calculationOk = true;
            string calculationExceptionMessage = String.Empty;

            try
            {
                // Busy workers are asked to cancel only after this check returns without throwing.
                BusinessIntegrityRules.CheckProject(_scenarioManager as IDraleliaProject);
                _workers.ForEach(x =>
                {
                    if (x.IsBusy)
                    {
                        x.CancelAsync();
                    }
                });
            }
            catch (DraleliaCalculationStoppedException stop)
            {
                calculationOk = false;
                // The error is turned into text by looking up the description of stop.Error in the
                // language provider.
                calculationExceptionMessage = LanguageProvider.GetError(stop.Error.GetDescription());
            }

            // The validatable is built even when the integrity check failed, so the footnotes can
            // list its errors together with the exception message.
            var validatable = new DraleliaScenarioValidatable(_scenarioManager.CurrentScenario, _provider, true);
            if (!validatable.IsValidated() || !calculationOk)
            {
                FootNotesViewModel.HasErrors = true;
                FootNotesViewModel.ShowProgressBar = false;
                IsCalculationFinished = false;
                ResultTab.IsScenarioValidated = false;
                // Set before the exception message is appended, so the result tab lists only
                // validation errors while the footnotes also show the integrity error.
                ResultTab.ScenarioErrors = validatable.Errors.ToMultiLineString();

                if (!string.IsNullOrEmpty(calculationExceptionMessage))
                {
                    validatable.Errors.Add(calculationExceptionMessage);
                }

                FootNotesViewModel.CalculationErrors = validatable.Errors.ToMultiLineString();
                // NaN bottoms tell the drawing cut that no computed wall depth is available after
                // a rejected scenario.
                DrawingCut.ZAnchorWallBottomUls = double.NaN;
                DrawingCut.ZAnchorWallBottomSls = double.NaN;
                DrawingCut.ZheadWallBottomUls = double.NaN;
                DrawingCut.ZheadWallBottomSls = double.NaN;

                if(toDoAfterCalculation != null)
                {
                    toDoAfterCalculation();
                }

                return;
            }
            else
            {
                FootNotesViewModel.HasErrors = false;
                ResultTab.ScenarioErrors = null;
                FootNotesViewModel.CalculationErrors = null;
                ResultTab.IsScenarioValidated = true;
            }

            // The worker is kept in _workers so later launches and CancelCalculation can cancel it
            // while busy.
            var w = new BackgroundWorker();

            _workers.Add(w);

            _calculationProvider.StopCalculation();
            _calculationProvider = ServiceLocator.Current.GetInstance<IDraleliaCalculationProvider>();

            FootNotesViewModel.ShowProgressBar = true;
            IsCalculationFinished = false;

            w.WorkerSupportsCancellation = true;

            w.DoWork += (o, e) =>
            {
                // Compute receives CurrentScenario.CopyFrom() and a new empty list. The result is
                // read afterwards from ComputedResult.
                _calculationProvider.Compute(_scenarioManager.CurrentScenario.CopyFrom(), new List<string>());

                // CancellationPending is checked only after Compute returns, so a cancel request
                // does not cut Compute short. It only makes the completion handler discard the
                // run.
                e.Cancel = w.CancellationPending;
            };

            w.RunWorkerCompleted += (o, e) =>
            {
                // The worker is removed before any early return, so cancelled and failed runs do
                // not stay in _workers.
                _workers.Remove(w);

                // A cancelled run changes nothing. The progress bar is hidden by CancelCalculation
                // or shown again by a newer launch.
                if (e.Cancelled)
                {
                    return;
                }

                // On an exception from Compute, the error is logged and shown in the footnotes.
                // IsCalculationFinished stays false, so the export commands remain disabled.
                if (e.Error != null)
                {
                    Logging.Trace(e.Error.ToString());
                    FootNotesViewModel.ShowProgressBar = false;
                    FootNotesViewModel.HasErrors = true;
                    FootNotesViewModel.CalculationErrors = e.Error.Message;
                    return;
                }

                IsCalculationFinished = true;

                FootNotesViewModel.ShowProgressBar = false;

                var result = _calculationProvider.ComputedResult;

                ResultTab.DraleliaResult = result;

                // Bottom depths are taken separately from the head wall and anchor wall results
                // for both limit states named Uls and Sls.
                var wallResultsHeadWallJustified = result.GetWallResults(WallDisplayType.HeadWall);
                DrawingCut.ZheadWallBottomUls = result.GetZBottomUls(wallResultsHeadWallJustified);
                DrawingCut.ZheadWallBottomSls = result.GetZBottomSls(wallResultsHeadWallJustified);

                var wallResultsAnchor = result.GetWallResults(WallDisplayType.AnchorWall);
                DrawingCut.ZAnchorWallBottomUls = result.GetZBottomUls(wallResultsAnchor);
                DrawingCut.ZAnchorWallBottomSls = result.GetZBottomSls(wallResultsAnchor);

                // Raised explicitly because the auto-property does not notify on its own; this
                // lets the export commands requery their CanExecute state.
                RaisePropertyChanged("IsCalculationFinished");
                
                // The sheet pile tab receives the anchor bottom derived from the anchor wall
                // results, and Update then refreshes the bindings.
                SheetPileTab.ZAnchorCalculated = result.GetZAnchorBottom(wallResultsAnchor);
                Update();
            };

            // Added as a second completion handler after the result handler, so it runs after the
            // results are applied. It also runs for cancelled or failed runs, since those return
            // only from the first handler.
            if (toDoAfterCalculation != null)
            {
                w.RunWorkerCompleted += (o,e) =>
                {
                    toDoAfterCalculation();
                };
            }

            // When started from the UI thread, the completion handlers are raised back on it, so
            // they can update the view models directly.
            w.RunWorkerAsync();
        }

        /// <summary>
        /// Runs when an OnCancelCalculationMessage arrives. It cancels busy workers and stops the
        /// provider, then hides the progress bar; the cancelled run's completion handler makes no
        /// changes.
        /// </summary>
        private void CancelCalculation()
        {
            _workers.ForEach(x =>
            {
                if (x.IsBusy)
                {
                    x.CancelAsync();
                }
            });
            _calculationProvider.StopCalculation();

            FootNotesViewModel.ShowProgressBar = false;
        }
        #endregion Calculation

        #region Update & Override

        /// <summary>
        /// Forwards a new OnDataChangedMessage to recipients of type IMainViewModel, marks the
        /// project as changed, recalculates and refreshes. Every data edit therefore triggers a
        /// full validation and a new background run.
        /// </summary>
        private void OnDataChanged(OnDataChangedMessage x)
        {
            Messenger.Send<OnDataChangedMessage, IMainViewModel>(new OnDataChangedMessage());
            ProjectHasChanged = true;
            LaunchCalculation();
            Update();
        }

        /// <summary>
        /// The scenario menu is always visible for this module.
        /// </summary>
        public override bool IsScenarioMenuVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Resets all eleven children reached by ApplyToChildren, including the drawing cut and
        /// both wizards, but not the footnotes.
        /// </summary>
        public override void ResetValues()
        {
            ApplyToChildren(x => x.ResetValues());
        }

        /// <summary>
        /// After the base update, every derived property is re-announced, because none of them
        /// raises its own notification. The current tab refreshes next, then the drawing cut only
        /// if it is visible and UpdateDrawingCut allows it.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged("ProjectHasChanged");
            RaisePropertyChanged("IsProjectTabSelected");
            RaisePropertyChanged("IsAnchorWallPresent");
            RaisePropertyChanged("IsSeismicEnabled");
            RaisePropertyChanged("IsHeadWallPresent");
            RaisePropertyChanged("ShowDrawingCut");
            RaisePropertyChanged("ShowWallButtons");
            RaisePropertyChanged("IsHeadWallSelected");
            RaisePropertyChanged("IsCalculationFinished");
            RaisePropertyChanged("CurrentViewModel");
            CurrentViewModel.Update();

            if (ShowDrawingCut && UpdateDrawingCut)
            {
                DrawingCut?.Update();
            }
        }

        /// <summary>
        /// Closes help popups on the same eleven children.
        /// </summary>
        public override void CloseHelpPopups()
        {
            ApplyToChildren(x => x.CloseHelpPopups());
        }

        /// <summary>
        /// Visits the eight tabs, then the drawing cut, the print wizard and the durability wizard,
        /// always in this fixed order.
        /// </summary>
        protected override void ApplyToChildren(Action<IHandleDataViewModel<IDraleliaScenario>> func)
        {
            func(ProjectTab);
            func(SheetPileTab);
            func(SoilTab);
            func(HydraulicTab);
            func(LoadsTab);
            func(SeismicTab);
            func(ResultTab);
            func(ScenarioSynthesis);
            func(DrawingCut);
            func(PrintWizard);
            func(ExportToDurabilityWizard);
        }

        /// <summary>
        /// The base registrations are kept; data changes and cancel requests are added on top of
        /// them.
        /// </summary>
        public override void ConnectToMessenger()
        {
            base.ConnectToMessenger();
            Messenger.Register(this, (OnDataChangedMessage x) => { OnDataChanged(x); });
            Messenger.Register(this, (OnCancelCalculationMessage x) => { CancelCalculation(); });
        }

        /// <summary>
        /// The field is set before the base call and the children, so everything that reads
        /// _scenarioManager afterwards sees the new manager. All children then share this one
        /// instance.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            _scenarioManager = project;
            base.SetProjectContext(project);
            ApplyToChildren(x => x.SetProjectContext(project));
        }

        /// <summary>
        /// Only the visible tab is synced. Other tabs are not synced by this call.
        /// </summary>
        public override void SyncWithModel()
        {
            CurrentViewModel.SyncWithModel();
        }

        /// <summary>
        /// Unlike Update, this calls DrawingCut.Update without a null check, under the same
        /// visibility and UpdateDrawingCut conditions.
        /// </summary>
        protected override void ChangeLanguage(LanguageViewModel languageDisplayed)
        {
            base.ChangeLanguage(languageDisplayed);
            CurrentViewModel.Update();
            if (ShowDrawingCut && UpdateDrawingCut)
            {
                DrawingCut.Update();
            }
        }

        /// <summary>
        /// A project with no scenarios, or with null Scenarios, is rejected with an error dialog
        /// and the current context is left unchanged. Otherwise the first scenario becomes current
        /// and LoadScenario runs on it, which also starts a calculation.
        /// </summary>
        public override void LoadProject(IScenarioManager<IDraleliaScenario> project)
        {
            if (project != null && project.Scenarios != null && project.Scenarios.Count > 0)
            {
                project.CurrentScenario = project.Scenarios.First();
                SwitchToTab(ProjectTab);
                SetProjectContext(project);
                LoadScenario(_scenarioManager.Scenarios.First());

                RaisePropertyChanged("CurrentScenario");
                RaisePropertyChanged("ScenarioTitle");
                RaisePropertyChanged("ScenarioListViewModel");
            }
            else
            {
                Messenger.Send(new OnErrorDialogMessage(LanguageProvider.Get("ErrorNoScenarioInProject")));
            }
        }

        /// <summary>
        /// Each loaded scenario starts on the head wall and the project tab, launches a
        /// calculation, and clears undo/redo so no history is carried over from the previous
        /// scenario.
        /// </summary>
        protected override void LoadScenario(IDraleliaScenario scenario)
        {
            Logging.Trace("Loading Scenario " + scenario);

            _scenarioManager.CurrentScenario = scenario;
            ChangeWall(WallDisplayType.HeadWall);
            SwitchToTab(ProjectTab);

            LaunchCalculation();

            ClearUndoRedo();
            RaisePropertyChanged("CurrentScenario");
            RaisePropertyChanged("ScenarioTitle");
            RaisePropertyChanged("ScenarioListViewModel");
        }

        protected override void Export()
        {
        }

        /// <summary>
        /// The print wizard is shown as a dialog owned by the given window.
        /// </summary>
        protected override void Print(Window parent)
        {
            Messenger.Send(new OnOpenDialogMessage(PrintWizard, parent));
        }

        /// <summary>
        /// A new scenario comes from the data provider. Otherwise the current scenario's CopyFrom
        /// result is used. In both cases it takes the description from the message and is made
        /// current before being added to the manager.
        /// </summary>
        protected override void OnCreateScenario(CreateScenarioMessage x)
        {
            IDraleliaScenario scenario = null;
            if (ScenarioViewModel.IsNewScenario)
            {
                scenario = _dataProvider.GetScenario(_scenarioManager as IDraleliaProject);
            }
            else
            {
                scenario = CurrentScenario.CopyFrom();
            }

            scenario.Description = x.Description;
            _scenarioManager.CurrentScenario = scenario;
            _scenarioManager.Add(scenario);

            // Children are reset only for a brand-new scenario; a duplicated scenario keeps the
            // values already in the tabs.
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
        /// The wizard receives whatever result the result tab holds; the command allows this only
        /// after a successful calculation.
        /// </summary>
        protected void ExportToDurability(Window parent)
        {
            this.ExportToDurabilityWizard.Results = ResultTab.DraleliaResult;
            base.Messenger.Send(new OnOpenDialogMessage(this.ExportToDurabilityWizard, parent));
        }

        /// <summary>
        /// Sends a save-file dialog request with this view model as the target. DialogResult and
        /// DialogFileName are read right after Send, so this relies on the dialog having run and
        /// stored its result before Send returns. Failures from Save are shown in an error dialog
        /// and are not rethrown.
        /// </summary>
        protected void ExportToExcel()
        {
            Messenger.Send(new OnOpenFileDialogMessage(this, FileDialogType.Save, "Excel file (*.xls,*.xlsx) | *.xls; *.xlsx;"));
            if (DialogResult == DialogResult.Cancel) return;
            try
            {
                _excelProvider.Save(DialogFileName, _scenarioManager.CurrentScenario, ResultTab.DraleliaResult, UndoRedoViewModel.CurrentSystemUnit);
            }
            catch (Exception ex)
            {
                Messenger.Send(new OnErrorDialogMessage(ex.Message));
            }
        }
        #endregion Update & Override
    }
}
