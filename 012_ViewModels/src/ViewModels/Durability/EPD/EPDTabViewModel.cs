using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Business.Durability.EPD;
using Business.Durability.Enums;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Logging;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    /// <summary>
    /// View model for the environmental-impact tab. It mirrors the current project's EPD scenarios
    /// into Scenarios and recalculates every scenario on each Update.
    /// </summary>
    public class EPDTabViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDTabViewModel
    {
        private IEPDCalculationProvider _calculationProvider;

        private ICommand _showEPDDocument;
        private ICommand _addScenarioCommand;
        private ICommand _deleteScenarioCommand;
        private IEPDScenarioViewModel _selectedScenario;

        /// <summary>
        /// Parameterless constructor passes a null messenger and registers nothing. It leaves the
        /// calculation provider and comparison view models null.
        /// </summary>
        public EPDTabViewModel() : base(null) { }

        [InjectionConstructor]
        public EPDTabViewModel(IMessenger messenger,
                               IEPDGraphComparisonViewModel graphComparison,
                               IEPDTableComparisonViewModel tableComparison,
                               IEPDCalculationProvider calculationProvider)
            : base(messenger, RegisterToken.Durability)
        {
            _calculationProvider = calculationProvider;
            GraphComparison = graphComparison;
            TableComparison = tableComparison;
        }

        public IEPDGraphComparisonViewModel GraphComparison { get; set; }
        public IEPDTableComparisonViewModel TableComparison { get; set; }

        #region // Commands

        public ICommand ShowEPDDocument
        {
            get
            {
                if (_showEPDDocument == null)
                {
                    // The command parameter is cast to SheetPileTypeEnum. Any value other than the
                    // two eco types opens the default document.
                    _showEPDDocument = new RelayCommand<int>(
                        (value) =>
                        {
                            try
                            {
                                string txt2 = "EPD_Dabrowa_Sheetpiles_Final.pdf";
                                if (((SheetPileTypeEnum)value) == SheetPileTypeEnum.Eco)
                                    txt2 = "EPD_EcoSheetPile_EN_23.pdf";
                                else if (((SheetPileTypeEnum)value) == SheetPileTypeEnum.EcoPlus)
                                    txt2 = "EPD_EcoSheetPile_Plus_EN_23.pdf";
                                // EPD/<document> under the process working directory, given by its
                                // full path, which Mono needs. A missing file or viewer throws, and
                                // the catch only traces the message.
                                Process.Start(System.IO.Path.GetFullPath(System.IO.Path.Combine("EPD", txt2)));
                            }
                            catch (Exception ex)
                            {
                                Logging.Trace(ex.Message);
                            }
                        }, false);
                }

                return _showEPDDocument;
            }
        }

        public ICommand AddScenarioCommand
        {
            get
            {
                if (_addScenarioCommand == null)
                {
                    _addScenarioCommand = new RelayCommand(
                        () => AddScenario(),
                        () => Scenarios != null && IsAddButonEnabled, false);
                }

                return _addScenarioCommand;
            }
        }

        public ICommand DeleteScenarioCommand
        {
            get
            {
                if (_deleteScenarioCommand == null)
                {
                    _deleteScenarioCommand = new RelayCommand<int>((x) => DeleteScenario(x), false);
                }

                return _deleteScenarioCommand;
            }
        }

        #endregion

        /// <summary>
        /// The limit is read from the model's list, not from Scenarios. Both lists must stay the
        /// same length for the button state to be right.
        /// </summary>
        public bool IsAddButonEnabled { get { return _scenarioManager.CurrentScenario.EPDScenarios.Count < 5; } }
        public ObservableCollection<IEPDScenarioViewModel> Scenarios { get; set; }
        public List<IEPDScenarioViewModel> EPDScenariosToCompare
        {
            get
            {
                if (Scenarios == null)
                    return null;
                else
                    return Scenarios.ToList().FindAll(x => x.IsCompared);
            }
        }

        public IEPDScenarioViewModel SelectedScenario
        {
            get
            {
                return _selectedScenario;
            }
            set
            {
                _selectedScenario = value;
                // Choosing a single scenario always leaves comparison mode, and Update then
                // recalculates everything.
                _scenarioManager.CurrentScenario.IsLCAComparisonActivated = false;
                Update();
            }
        }

        public IEPDWallParametersViewModel CurrentWallViewModel
        {
            get
            {
                if (SelectedScenario == null)
                    return null;

                if (CurrentWall == WallDisplayType.HeadWall)
                {
                    return SelectedScenario.HeadWallParameters;
                }
                else
                {
                    return SelectedScenario.AnchorWallParameters;
                }
            }
        }

        public string PerTonneLabel
        {
            get
            {
                if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                    return LanguageProvider.Get("PerNetTon");
                else
                    return LanguageProvider.Get("PerTonne");
            }
        }
        public bool ForThisProjectCalculationEnabled { get { return _scenarioManager.CurrentScenario.EnableEPDForThisProject; } }

        private Boolean _isHeadWallSelected { get { return CurrentWall == WallDisplayType.HeadWall; } }
        public Boolean IsAnchorWallPresent
        {
            get
            {
                if (_scenarioManager == null)
                    return false;

                return _scenarioManager.CurrentScenario.IsAnchorWallPresent;
            }
        }
        /// <summary>
        /// True only when the anchor wall tab is shown and that wall exists, because the anchor
        /// wall parameters are then displayed.
        /// </summary>
        public Boolean ShowCommonParameters { get { return IsAnchorWallPresent && CurrentWallViewModel != null && CurrentWallViewModel == SelectedScenario.AnchorWallParameters; } }

        public string HeadWallTitle
        {
            get
            {
                String title = LanguageProvider.Get("HeadWall");
                title += " ";
                if (_scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection != null)
                    title += _scenarioManager.CurrentScenario.HeadWall.MainPicker.SheetSection.Name;
                return title;
            }
        }

        public string AnchorWallTitle
        {
            get
            {
                String title = LanguageProvider.Get("AnchorWall");
                title += " ";
                if (_scenarioManager.CurrentScenario.AnchorWall.MainPicker.SheetSection != null)
                    title += _scenarioManager.CurrentScenario.AnchorWall.MainPicker.SheetSection.Name;
                return title;
            }
        }

        public Boolean WallCommonAndAnchorWall
        {
            get
            {
                return (SelectedScenario != null && CurrentWall == WallDisplayType.AnchorWall && SelectedScenario.AreWallParametersCommon);
            }
        }

        public WallDisplayType CurrentWall
        {
            get
            {
                return _scenarioManager.EPDWallDisplayType;
            }

            set
            {
                _scenarioManager.EPDWallDisplayType = value;
                // Throws if no scenario is selected. Setting the wall type while Scenarios is
                // empty or while comparing, where SelectedScenario is null, needs a guard first.
                SelectedScenario.SyncWithModel();
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsScenarioSelected
        {
            get
            {
                return !IsComparisonActivated && ExistScenario && SelectedScenario != null;
            }
        }
        public bool IsScenarioSelectedOrComparison
        {
            get
            {
                return (SelectedScenario != null && ExistScenario) || IsComparisonActivated;
            }
        }

        public bool ExistScenario
        {
            get
            {
                return Scenarios != null && Scenarios.Count > 0;
            }
        }
        public Boolean ShowComparison
        {
            get
            {
                if (!ExistScenario)
                    return false;
                // Scenarios with calculation errors are left out of the count.
                var scenarios = Scenarios.Where(x => x.Scenario.Errors.Count == 0).ToList();
                IEnumerable<IEPDScenarioViewModel> existingScenarios = scenarios.Where(x => x.CalculationType == EPDCalculationType.Project);
                // Comparison needs at least two error-free scenarios of the same calculation type.
                // For example, one ManufacturingProcess scenario and one Default scenario give
                // false.
                if ((existingScenarios.Count() > 1) || (scenarios.Where(x => x.CalculationType == EPDCalculationType.PerTonne).Count() > 1))
                    return true;
                return false;
            }
        }

        private EPDResultDisplayType _resultDisplayType { get; set; }
        public EPDResultDisplayType ResultDisplayType
        {
            get { return _resultDisplayType; }
            set
            {
                _resultDisplayType = value;
                RaisePropertyChanged("ResultDisplayType");
                RaisePropertyChanged("IsGraphShowed");
            }
        }
        public bool IsGraphShowed { get { return ResultDisplayType == EPDResultDisplayType.Graph; } }
        public bool ShowResults { get; set; }

        public bool IsComparisonActivated
        {
            get
            {
                return _scenarioManager.CurrentScenario.IsLCAComparisonActivated;
            }
            set
            {
                // Only a change from false to true is applied. Setting false, or the current
                // value, does nothing here. Comparison is turned off through the SelectedScenario
                // setter.
                if (!(_scenarioManager.CurrentScenario.IsLCAComparisonActivated == value || !value))
                {
                    _scenarioManager.CurrentScenario.IsLCAComparisonActivated = value;
                    // Writes the field and skips the setter, so comparison is not switched back
                    // off.
                    _selectedScenario = null;
                    Update();
                }
            }
        }
        public string CanComparisonBeSelectedToolTip
        {
            get
            {
                if (!ExistScenario)
                    return LanguageProvider.Get("NoScenarioToCompare");
                if (Scenarios.Count < 2)
                    return LanguageProvider.Get("TwoScenariosNeededToCompare");
                else if (!ShowComparison)
                    return LanguageProvider.Get("TwoScenariosCanBeComparedWIthSameSteelQuantities");
                return null;
            }
        }

        public bool CalculateEPDHeadWall
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculateEPDHeadWall;
            }
            set
            {
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "CalculateEPDHeadWall", CalculateEPDHeadWall, value, "CalculateEPDHeadWall Changed");
                // At least one wall must stay calculated. Unchecking the head wall while the
                // anchor wall is also off turns the anchor wall on.
                if (value == false && IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall == false)
                {
                    _scenarioManager.CurrentScenario.CalculateEPDAnchorWall = true;
                }
                _scenarioManager.CurrentScenario.CalculateEPDHeadWall = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool CalculateEPDAnchorWall
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculateEPDAnchorWall;
            }
            set
            {
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "CalculateEPDAnchorWall", CalculateEPDAnchorWall, value, "CalculateEPDAnchorWall Changed");
                // Same rule from the other side. This branch does not check IsAnchorWallPresent,
                // so it can force the head wall on even with no anchor wall.
                if (value == false && _scenarioManager.CurrentScenario.CalculateEPDHeadWall == false)
                {
                    _scenarioManager.CurrentScenario.CalculateEPDHeadWall = true;
                }
                _scenarioManager.CurrentScenario.CalculateEPDAnchorWall = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        public Boolean SumEPDC3AndD
        {
            get
            {
                return _scenarioManager.CurrentScenario.SumEPDC3AndD;
            }
            set
            {
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SumEPDC3AndD", SumEPDC3AndD, value, "SumEPDC3AndD Changed");
                _scenarioManager.CurrentScenario.SumEPDC3AndD = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        public Boolean SumEPDA4
        {
            get
            {
                return _scenarioManager.CurrentScenario.SumEPDA4;
            }
            set
            {
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "SumEPDA4", SumEPDA4, value, "SumEPDA4 Changed");
                _scenarioManager.CurrentScenario.SumEPDA4 = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsAnyScenarioToCompare { get { return Scenarios.Any(x => x.IsCompared); } }

        public Boolean ShowTransport
        {
            get
            {
                if (Scenarios == null || Scenarios.Count == 0)
                    return false;
                // The anchor wall parameters are read only when an anchor wall exists and is being
                // calculated.
                return Scenarios.Any(x => (x.Scenario.HeadWallParameters.ShowTransportReal && _scenarioManager.CurrentScenario.CalculateEPDHeadWall) || (_scenarioManager.CurrentScenario.IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && x.Scenario.AnchorWallParameters(_scenarioManager.CurrentScenario).ShowTransportReal));
            }
        }

        public Boolean ShowRecycingAndReuse
        {
            get
            {
                if (Scenarios == null || Scenarios.Count == 0)
                    return false;
                return Scenarios.Any(x => (x.Scenario.HeadWallParameters.IsRecyclingAndReuse && _scenarioManager.CurrentScenario.CalculateEPDHeadWall) || (_scenarioManager.CurrentScenario.IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && x.Scenario.AnchorWallParameters(_scenarioManager.CurrentScenario).IsRecyclingAndReuse));
            }
        }

        public Boolean ShowTransportOrRecyclingAndReuse
        {
            get
            {
                return (ShowRecycingAndReuse || ShowTransport);
            }
        }

        public String EPDErrors { get; set; }

        private void AddScenario()
        {
            IEPDScenario result = _dataProvider.GetEPDScenario(_scenarioManager.CurrentScenario);
            _scenarioManager.CurrentScenario.EPDScenarios.Add(result);
            // The number is the 1-based position after the add. DeleteScenario relies on this when
            // it maps a number back to an index.
            result.Number = _scenarioManager.CurrentScenario.EPDScenarios.Count();
            IEPDScenarioViewModel newEPDScenario = new EPDScenarioViewModel(Messenger, result) { UndoRootValue = UndoRootValue };
            newEPDScenario.SetProjectContext(_scenarioManager);
            newEPDScenario.ResetValues();
            Scenarios.Add(newEPDScenario);
            if (!IsComparisonActivated)
            {
                // In comparison mode nothing is selected, so the new scenario is not selected
                // either.
                _selectedScenario = newEPDScenario;
            }
            Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
        }
        public DialogResult DialogResult { get; set; }

        private void DeleteScenario(int i)
        {
            // The dialog must set DialogResult synchronously, before Send returns. Otherwise the
            // value read below is stale from an earlier prompt.
            Messenger.Send<OnConfirmationDialogMessage>(new OnConfirmationDialogMessage(this, string.Format(LanguageProvider.Get("AreYouSureToDeleteLCAScenario"), _scenarioManager.CurrentScenario.Description), false));
            if (DialogResult == DialogResult.Yes)
            {
                // Looks up by 1-based number. RemoveAt below uses i - 1, which assumes numbers
                // still match positions.
                IEPDScenario scenarioToDelete = _scenarioManager.CurrentScenario.EPDScenarios.Find(x => x.Number == (i));
                if (SelectedScenario != null && scenarioToDelete.Number == SelectedScenario.Number && Scenarios.Count > 0)
                {
                    // Picks the first other scenario before removal, or clears the selection when
                    // none is left.
                    IEPDScenarioViewModel next = Scenarios.FirstOrDefault(x => x.Number != scenarioToDelete.Number);
                    if (next != null)
                        SelectedScenario = next;
                    else
                        _selectedScenario = null;
                }
                _scenarioManager.CurrentScenario.EPDScenarios.Remove(scenarioToDelete);
                // Colours are keyed by the model object's hash code, so this frees the colour slot
                // of the deleted scenario.
                EPDScenarioViewModel.Colors.Remove(scenarioToDelete.GetHashCode().ToString());
                Scenarios.RemoveAt(i - 1);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        // Handle scenarios updated from UI
        private void OnScenariosChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MonitoredUndo.DefaultChangeFactory.Current.OnCollectionChanged(this, "Scenarios", Scenarios, e, "Scenarios CHANGED");
            for (int i = 0; i < Scenarios.Count; i++)
            {
                // Renumbers after every change, so numbers stay contiguous from 1. For example,
                // deleting scenario 2 of 3 turns the old scenario 3 into 2.
                Scenarios[i].Number = i + 1;
                Scenarios[i].Update();
            }
        }

        // Calculate scenario
        public void Calculate(IEPDScenarioViewModel scenario)
        {
            List<String> errors = new List<string>();
            if (scenario == null)
                return;

            //Create headWall
            IEPDWallResult headWall = null;
            // The head wall is passed the same parameters twice, while the anchor wall gets its
            // stored and real parameters separately. The last argument marks which wall is which.
            headWall = _calculationProvider.CalculateWallEPD(_scenarioManager.CurrentScenario, scenario.Scenario,
                _scenarioManager.CurrentScenario.HeadWall, scenario.HeadWallParameters.WallParameters, scenario.HeadWallParameters.WallParameters,
                UndoRedoViewModel.CurrentSystemUnit, errors, true);
            if (scenario.HeadWallParameters.WallResult == null)
                scenario.HeadWallParameters.WallResult = new EPDWallResultViewModel(Messenger, headWall);
            else
                scenario.HeadWallParameters.WallResult.WallResult = headWall;

            // Create Anchor Wall
            IEPDWallResult anchorWall = null;
            if (_scenarioManager.CurrentScenario.IsAnchorWallPresent)
            {
                anchorWall = _calculationProvider.CalculateWallEPD(_scenarioManager.CurrentScenario, scenario.Scenario,
                    _scenarioManager.CurrentScenario.AnchorWall, scenario.AnchorWallParameters.WallParameters, scenario.AnchorWallParameters.RealWallParameters,
                    UndoRedoViewModel.CurrentSystemUnit, errors, false);
                if (scenario.AnchorWallParameters.WallResult == null)
                    scenario.AnchorWallParameters.WallResult = new EPDWallResultViewModel(Messenger, anchorWall);
                else
                    scenario.AnchorWallParameters.WallResult.WallResult = anchorWall;
            }

            //Table synthesis
            scenario.Scenario.Errors = errors;

            List<IEPDResultSynthesis> wallSynthesis = _calculationProvider.GetWallSynthesis(_scenarioManager.CurrentScenario, headWall, anchorWall);
            // A null synthesis means no result. The graph, table and comparison data stay as they
            // were, except that comparison lists were cleared by CalculateAll.
            if (wallSynthesis == null)
            {
                if (scenario == SelectedScenario)
                {
                    EPDErrors = errors.ToMultiLineString();
                    ShowResults = false;
                }
                return;
            }
            else
            {
                if (scenario == SelectedScenario)
                {
                    EPDErrors = errors.ToMultiLineString();
                    ShowResults = true;
                }
            }
            Boolean showTransportRealTable = (scenario.HeadWallParameters.ShowEPDTransportReal && _scenarioManager.CurrentScenario.CalculateEPDHeadWall) || (_scenarioManager.CurrentScenario.IsAnchorWallPresent && _scenarioManager.CurrentScenario.CalculateEPDAnchorWall && scenario.AnchorWallParameters.ShowEPDTransportReal);
            if (wallSynthesis.Count > 0)
            {
                EPDResultSynthesisViewModel rs1 = new EPDResultSynthesisViewModel(Messenger, scenario.Scenario, wallSynthesis[0]);
                rs1.SetProjectContext(_scenarioManager);
                scenario.ResultSynthesis1 = rs1;
            }

            if (wallSynthesis.Count > 1)
            {
                EPDResultSynthesisViewModel rs2 = new EPDResultSynthesisViewModel(Messenger, scenario.Scenario, wallSynthesis[1]);
                rs2.SetProjectContext(_scenarioManager);
                scenario.ResultSynthesis2 = rs2;
            }
            if (wallSynthesis.Count > 2)
            {
                EPDResultSynthesisViewModel rs3 = new EPDResultSynthesisViewModel(Messenger, scenario.Scenario, wallSynthesis[2]);
                rs3.SetProjectContext(_scenarioManager);
                scenario.ResultSynthesis3 = rs3;
            }

            //Graph synthesis
            EPDResultSynthesis synthesis = new EPDResultSynthesis
            {
                ScenarioNumber = scenario.Number,
                Color = scenario.DrawingColor
            };

            foreach (IEPDResultSynthesis wallResultSynthesis in wallSynthesis)
            {
                synthesis.Lines = synthesis.Lines.Concat(wallResultSynthesis.Lines).ToList();
            }

            // Keep selectedLineIndex
            int keepSelectedLineIndex = (scenario?.GlobalResultSynthesis != null && scenario.GlobalResultSynthesis.SelectedLineIndex < synthesis.Lines.Count) ? scenario.GlobalResultSynthesis.SelectedLineIndex : 0;

            #region GlobalResultSynthesis object for a unique scenario
            scenario.GlobalResultSynthesis = new EPDGraphResultSynthesisViewModel(Messenger, scenario.Scenario, synthesis);
            scenario.GlobalResultSynthesis.SetProjectContext(_scenarioManager);
            #endregion // GlobalResultSynthesis object for a unique scenario

            // Comparison models are only appended to here. CalculateAll clears them first, so
            // calling this method alone adds duplicates.
            if (scenario.IsCompared)
            {
                GraphComparison.CreateVmLines(synthesis, scenario.Scenario);
                GraphComparison.SetProjectContext(_scenarioManager);
                GraphComparison.Model.Add(synthesis);
                GraphComparison.EpdScenarios.Add(scenario);
                TableComparison.CreateVmLines(synthesis, scenario.Scenario);
                TableComparison.SetProjectContext(_scenarioManager);
                TableComparison.Model.Add(synthesis);
                // The last compared scenario calculated decides the table's transport column.
                TableComparison.ShowTransport = showTransportRealTable;
            }

            // Set after the comparison work on a fresh view model, so the kept index is restored
            // on the new object.
            scenario.GlobalResultSynthesis._selectedLineIndex = keepSelectedLineIndex;
        }

        /* Override */
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            GraphComparison.SetProjectContext(project);

            if (Scenarios != null)
            {
                foreach (IEPDScenarioViewModel s in Scenarios)
                {
                    s.SetProjectContext(project);
                }
            }
        }

        public override void ResetValues()
        {
            SyncWithModel();
        }

        public override void SyncWithModel()
        {
            // Sync Scenario
            Scenarios = new ObservableCollection<IEPDScenarioViewModel>();
            foreach (IEPDScenario s in _scenarioManager.CurrentScenario.EPDScenarios)
            {
                EPDScenarioViewModel epdsvm = new EPDScenarioViewModel(Messenger, s) { UndoRootValue = UndoRootValue };
                epdsvm.SetProjectContext(_scenarioManager);
                Scenarios.Add(epdsvm);
            }
            // The handler is attached after the initial fill, so loading from the model does not
            // record undo entries.
            Scenarios.CollectionChanged += new NotifyCollectionChangedEventHandler(OnScenariosChanged);
            foreach (IEPDScenarioViewModel e in Scenarios)
            {
                e.SyncWithModel();
            }
            if (Scenarios.Count > 0 && !IsComparisonActivated)
            {
                // Goes through the setter, which also switches comparison off and runs a full
                // Update.
                SelectedScenario = Scenarios[0];
            }
        }

        public void CalculateAll()
        {
            // The comparison lists are cleared so that Calculate can append each compared scenario
            // once.
            GraphComparison.EpdScenarios.Clear();
            GraphComparison.Model.Clear();
            TableComparison.Model.Clear();

            foreach (IEPDScenarioViewModel s in Scenarios)
            {
                Calculate(s);
            }

            #region GraphComparison only when ShowComparison

            RaisePropertyChanged("GraphComparison");
            GraphComparison.Update();

            #endregion // GraphComparison only when ShowComparison

            #region TableComparison only when ShowComparison

            RaisePropertyChanged("TableComparison");
            TableComparison.Update();

            #endregion // TableComparison only when ShowComparison
        }

        public override void Update()
        {
            // Without an anchor wall the display is forced to the head wall, so
            // CurrentWallViewModel never returns missing anchor parameters.
            if (!IsAnchorWallPresent)
            {
                _scenarioManager.EPDWallDisplayType = WallDisplayType.HeadWall;
            }
            if (SelectedScenario == null && Scenarios.Count > 0 && !IsComparisonActivated)
            {
                // Sets the field directly, so this Update does not recurse through the setter.
                _selectedScenario = Scenarios[0];
            }
            // Recalculation must come before the notifications below so bound results reflect the
            // latest data.
            CalculateAll();
            RaisePropertyChanged("SumEPDC3AndD");
            RaisePropertyChanged("SumEPDA4");
            RaisePropertyChanged("CalculateEPDAnchorWall");
            RaisePropertyChanged("CalculateEPDHeadWall");

            RaisePropertyChanged("Scenarios");
            RaisePropertyChanged("IsScenarioSelected");
            RaisePropertyChanged("IsScenarioSelectedOrComparison");
            RaisePropertyChanged("IsComparisonActivated");
            RaisePropertyChanged("ExistScenario");
            RaisePropertyChanged("IsAnyScenarioToCompare");
            RaisePropertyChanged("CanComparisonBeSelectedToolTip");

            RaisePropertyChanged("SelectedScenario");
            if (IsComparisonActivated) // Scenarios available for comparison
            {
                foreach (IEPDScenarioViewModel s in Scenarios)
                {
                    RaisePropertyChanged("scenario");
                    s?.Update();
                }
            }
            else //Selected Scenario
            {
                SelectedScenario?.Update();
            }
            RaisePropertyChanged("ForThisProjectCalculationEnabled");
            RaisePropertyChanged("PerTonneLabel");
            RaisePropertyChanged("IsAnchorWallPresent");
            RaisePropertyChanged("ShowCommonParameters");
            RaisePropertyChanged("HeadWallTitle");
            RaisePropertyChanged("AnchorWallTitle");
            RaisePropertyChanged("CurrentWallViewModel");
            RaisePropertyChanged("ResultDisplayType");
            RaisePropertyChanged("IsGraphShowed");
            RaisePropertyChanged("ShowResults");
            RaisePropertyChanged("ShowComparison");
            RaisePropertyChanged("CurrentWall");
            RaisePropertyChanged("WallCommonAndAnchorWall");
            RaisePropertyChanged("ShowTransport");
            RaisePropertyChanged("ShowRecycingAndReuse");
            RaisePropertyChanged("ShowTransportOrRecyclingAndReuse");
            RaisePropertyChanged("IsAddButonEnabled");
            RaisePropertyChanged("EPDErrors");
        }
    }
}
