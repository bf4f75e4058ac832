/*
 * Presents a scenario's calculation results by case, wall and load combination, and lets the user
 * edit two scenario values, DeltaE and PercentageOfF0, from the results tab. The user changes the
 * wall, combination, display type, case index or the worst-case switch, and each change runs
 * SelectResult. SelectResult builds a new case view model from the matching results, raises the
 * dependent properties and sends the levels for the drawing cut. Update first rebuilds the case
 * list with ReloadCases and then reselects. Most read-only flags read the current scenario through
 * the scenario manager, so SetProjectContext must run before the view binds.
 */
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Messages.Dralelia;
using ViewModels.Shared;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public class DraleliaResultTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaResultTabViewModel
    {
        private bool _selectWorstCase;
        private int _resultCaseListSelectedIndex;
        private CombinationType _combination;
        private DraleliaResultDisplayType _resultDisplayType;
        private DraleliaScenarioValidatable _scenarioValidatable;

        public ObservableCollection<DraleliaResultCase> ResultCaseList { get; set; } = new ObservableCollection<DraleliaResultCase>();
        public List<WallDisplayType> WallList { get; } = new List<WallDisplayType>() { WallDisplayType.HeadWall, WallDisplayType.AnchorWall };

        /// <summary>
        /// Passes no messenger and the default token to the base, and unlike the injection
        /// constructor it does not set UndoRootValue.
        /// </summary>
        public DraleliaResultTabViewModel() : base(null, default(RegisterToken))
        {
            
        }

        /// <summary>
        /// Unity builds the view model through this constructor because of the attribute,
        /// registering it under the Dralelia token with the view model itself as the undo root.
        /// </summary>
        [InjectionConstructor]
        public DraleliaResultTabViewModel(IMessenger messenger) : base(messenger, RegisterToken.Dralelia)
        {
            UndoRootValue = this;
        }

        public bool IsScenarioValidated { get; set; }

        public string ScenarioErrors { get; set; }

        /// <summary>
        /// Stays true until the scenario is validated, and that hides the graph, tables, details
        /// and combination picker. After validation it is true only when a selected case result
        /// exists and reports an error.
        /// </summary>
        public bool IsCaseInError =>
            IsScenarioValidated ? SelectedResult?.DraleliaCaseResult != null && SelectedResult.IsInError : true;
        
        /// <summary>
        /// Scenario errors take precedence over the selected case's own error, and an empty string
        /// means nothing is displayed.
        /// </summary>
        public string ErrorToDisplay =>
            !string.IsNullOrEmpty(ScenarioErrors) ? ScenarioErrors : SelectedResult?.DraleliaCaseResult != null ? SelectedResult.ErrorToDisplay : "";
        
        /// <summary>
        /// The switch appears only when the first selected result's wall and combination have more
        /// than one case and none of them is in error. For example, with three cases it is shown,
        /// and with one case it is hidden.
        /// </summary>
        public bool ShowSelectWorstCase => DraleliaResult != null && SelectedResult?.DraleliaCaseResult?[0] != null
            ? !IsAnyCaseInErrorForThisSelection && DraleliaResult.NumberOfCases(
                  SelectedResult.DraleliaCaseResult[0].WallType, SelectedResult.DraleliaCaseResult[0].Combination) > 1
            : false;

        /// <summary>
        /// With no result or no selected case, this is true, so the worst case cannot be chosen.
        /// </summary>
        public bool IsAnyCaseInErrorForThisSelection =>
            DraleliaResult == null || SelectedResult?.DraleliaCaseResult?[0] == null ? true
            : DraleliaResult.IsAnyCaseInError(SelectedResult.DraleliaCaseResult[0].WallType, Combination);

        public bool IsAnyCaseInError =>
            DraleliaResult == null ? true : DraleliaResult.IsAnyCaseInError();

        public bool IsGraphVisible => ResultDisplayType == DraleliaResultDisplayType.Graph && !IsCaseInError;

        public bool ShowLengthOfPileWarningSls => IsGraphVisible && IsEurocode
            && (Combination == CombinationType.Sls || Combination == CombinationType.UlsAndSls);

        public bool IsTablesVisible => ResultDisplayType == DraleliaResultDisplayType.Table && !IsCaseInError;

        public bool IsDetailsVisible => ResultDisplayType == DraleliaResultDisplayType.Details && !IsCaseInError;

        public bool IsEurocode => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7;
        
        public bool ShowCombination => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 && !IsCaseInError;
        
        public bool ShowUlsAndSls => ResultDisplayType == DraleliaResultDisplayType.Graph;

        public bool ShowWallType => _scenarioManager.CurrentScenario.IsProjectTypeHeadWallAndAnchorWall;

        public bool ShowHeadWall => _scenarioManager.CurrentScenario.ProjectType != DraleliaProjectType.AnchorWall;

        public bool IsSls => SelectedResult?.DraleliaCaseResult != null
            ? SelectedResult.ResultDetails.IsSls : false;

        public bool ShowDisplacement => SelectedResult == null ? false : SelectedResult.ShowDisplacement;

        public bool IsDepth => _scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Depth;

        public bool ShowAnchorWall =>
            _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall
            || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall;

        /// <summary>
        /// The case list stays visible unless the worst case is actually in use, that is, switched
        /// on, error-free and with its switch shown.
        /// </summary>
        public bool ShowResultCase =>
            !SelectWorstCase
            || IsAnyCaseInErrorForThisSelection
            || !ShowSelectWorstCase;

        public IDraleliaResult DraleliaResult { get; set; }

        public IDraleliaCaseResultViewModel SelectedResult { get; set; }

        /// <summary>
        /// SelectResult may reset the backing field to false when no worst case can be taken, so
        /// both notifications are raised afterwards to show the final value.
        /// </summary>
        public bool SelectWorstCase
        {
            get => _selectWorstCase;
            set
            {
                _selectWorstCase = value;

                SelectResult();

                RaisePropertyChanged("SelectWorstCase");
                RaisePropertyChanged("ResultCaseListSelectedIndex");
            }
        }

        /// <summary>
        /// Out-of-range values are not rejected here; SelectResult maps an index past the list or
        /// -1 back to 0.
        /// </summary>
        public int ResultCaseListSelectedIndex
        {
            get => _resultCaseListSelectedIndex;
            set
            {
                _resultCaseListSelectedIndex = value;
                
                SelectResult();

                RaisePropertyChanged("ResultCaseListSelectedIndex");
            }
        }

        /// <summary>
        /// The getter is derived from the scenario manager's displayed wall, so it is -1 if that
        /// wall is not in WallList. Index 0 is HeadWall and 1 is AnchorWall.
        /// </summary>
        public int SelectedWallListIndex
        {
            get => WallList.FindIndex(x => x == _scenarioManager.WallDisplayType);
            set
            {
                // Choosing the wall already displayed does nothing, so the cases are not reloaded.
                if (WallList[value] == _scenarioManager.WallDisplayType)
                    return;

                _scenarioManager.WallDisplayType = WallList[value];

                // The cases must be reloaded before selection, because for a head-and-anchor
                // project the case list depends on the wall.
                ReloadCases();
                SelectResult();

                RaisePropertyChanged("ResultCaseList");
                RaisePropertyChanged("SelectedWallListIndex");
            }
        }

        public bool IsSlsAndUls => Combination == CombinationType.UlsAndSls;

        public CombinationType Combination
        {
            // When the combination picker is hidden, the getter reports Uls whatever was stored,
            // so all filtering then uses ULS results.
            get => ShowCombination ? _combination : CombinationType.Uls;
            set
            {
                _combination = value;

                SelectResult();

                RaisePropertyChanged("Combination");
                RaisePropertyChanged("ShowLengthOfPileWarningSls");
            }
        }

        public DraleliaResultDisplayType ResultDisplayType
        {
            get => _resultDisplayType;
            set
            {
                // Only the field is written, and Update then reloads the cases and reselects once
                // for the new display type.
                _resultDisplayType = value;

                //Only ULS is displayed in Table and Details
                if (_combination == CombinationType.UlsAndSls && _resultDisplayType != DraleliaResultDisplayType.Graph)
                    _combination = CombinationType.Uls;

                // This runs after the combination is forced back to Uls, so the reselection
                // already uses the ULS results.
                Update();
            }
        }

        public bool HasBoussinesq => SelectedResult == null ? false : SelectedResult.HasBoussinesq;

        public bool EnableOverLength => _scenarioManager.CurrentScenario.UseOverLength;
        
        #region DeltaE

        /// <summary>
        /// Wraps the scenario's DeltaF, stored in meters, as a Length so it can be shown in the
        /// current unit system.
        /// </summary>
        private Length _deltaE
        {
            get => Length.FromMeters(_scenarioManager.CurrentScenario.DeltaF);
            set => _scenarioManager.CurrentScenario.DeltaF = value.Meters;
        }

        public string DeltaE
        {
            get
            {
                // Each read records the field's error state from the validator, so the view can
                // flag an invalid DeltaF after any refresh.
                CheckFieldInError("DeltaE",
                    _scenarioValidatable.CheckDeltaE(_scenarioManager.CurrentScenario.DeltaF),
                    DataValueType.DeltaE, LanguageProvider.GetError("DeltaFErrorToDisplay"));

                // Formats the value with N2 in metric units or F2 in imperial units, according to
                // the undo manager's current system unit.
                return _deltaE.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // A rejected entry keeps the value as it was (UnitsNet holds no NaN).
                _deltaE = SetPropertyNew(value, _deltaE, DeltaE, "DeltaE", DataValueType.DeltaE, _deltaE, (v) => _scenarioValidatable.CheckDeltaE(v.Meters), LanguageProvider.GetError("DeltaFErrorToDisplay"));

                // Tells the Dralelia view models that scenario data changed after the value is
                // written.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion
        
        #region PercentageOfF0

        private double _percentageOfF0
        {
            // Reads and writes the scenario directly, with no unit conversion, because the value
            // is a plain percentage.
            get => _scenarioManager.CurrentScenario.PercentageOfF0;
            set => _scenarioManager.CurrentScenario.PercentageOfF0 = value;
        }

        public string PercentageOfF0
        {
            get
            {
                CheckFieldInError("PercentageOfF0",
                    _scenarioValidatable.CheckPercentageOfF0(_scenarioManager.CurrentScenario.PercentageOfF0),
                    DataValueType.PercentageOfF0, LanguageProvider.GetError("PercentageOfF0Error"));

                return _percentageOfF0.FromDouble("N2", "");
            }
            set
            {
                // Unlike DeltaE, the fallback value passed here is NaN, because a double can hold
                // it.
                _percentageOfF0 = SetPropertyNew(value, _percentageOfF0, PercentageOfF0, "PercentageOfF0", DataValueType.PercentageOfF0, double.NaN, (v) => _scenarioValidatable.CheckPercentageOfF0(v), LanguageProvider.GetError("PercentageOfF0Error"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion
        
        public override void ResetValues()
        {
            
        }

        public override void SyncWithModel()
        {
            
        }
        
        /// <summary>
        /// Selects the results for the current wall, combination and case, or the worst case, and
        /// then snaps the drawing levels to them.
        /// </summary>
        private void SelectResult()
        {
            //Disconnect Old Result
            SelectedResult?.DisconnectFromMessenger();
            
            // With no cases, SelectedResult keeps its old, now disconnected, instance and no
            // notifications are raised.
            if (ResultCaseList == null || ResultCaseList.Count == 0)
                return;

            // The worst case cannot be picked while any case of this wall and combination is in
            // error, nor when no case of the displayed wall has level results. The backing field
            // is written directly, so the setter does not call this method again.
            if (IsAnyCaseInErrorForThisSelection || DraleliaResult.FindWorstCase(WallList[SelectedWallListIndex], Combination)[0] == null)
                _selectWorstCase = false;

            // Manual selection takes every result with the selected case and wall. UlsAndSls
            // accepts both combinations, so case 2 under UlsAndSls yields both its ULS and SLS
            // results.
            if (!SelectWorstCase)
            {
                //Ensure index is always set
                if (ResultCaseListSelectedIndex >= ResultCaseList.Count || ResultCaseListSelectedIndex == -1)
                    _resultCaseListSelectedIndex = 0;

                SelectedResult = new DraleliaCaseResultViewModel(Messenger,
                    DraleliaResult.Results.FindAll(x => x.ResultCase == ResultCaseList[ResultCaseListSelectedIndex]
                        && (x.Combination == Combination || Combination == CombinationType.UlsAndSls)
                        && x.WallType == WallList[SelectedWallListIndex]));
            }
            else
            {
                // The worst case decides the list index, so the list shows which case was chosen,
                // and a case missing from the list gives -1.
                var modelResult = DraleliaResult.FindWorstCase(WallList[SelectedWallListIndex], Combination);

                SelectedResult = new DraleliaCaseResultViewModel(Messenger, modelResult);
                _resultCaseListSelectedIndex = ResultCaseList.FindIndex(x => x == modelResult[0].ResultCase);
            }
            
            // The scenario manager is passed in before the notifications, so bindings to the new
            // case view model can read the scenario.
            SelectedResult.SetProjectContext(_scenarioManager);
            
            RaisePropertyChanged("SelectedResult");
            RaisePropertyChanged("ResultCaseListSelectedIndex");
            RaisePropertyChanged("HasBoussinesq");
            RaisePropertyChanged("IsCaseInError");
            RaisePropertyChanged("ShowResultCase");
            RaisePropertyChanged("SelectWorstCase");
            RaisePropertyChanged("IsAnyCaseInErrorForThisSelection");
            RaisePropertyChanged("ShowSelectWorstCase");
            RaisePropertyChanged("IsAnyCaseInError");
            RaisePropertyChanged("ErrorToDisplay");
            RaisePropertyChanged("IsGraphVisible");
            RaisePropertyChanged("IsTablesVisible");
            RaisePropertyChanged("IsDetailsVisible");
            RaisePropertyChanged("IsSlsAndUls");
            RaisePropertyChanged("DeltaE");
            RaisePropertyChanged("PercentageOfF0");

            //Call Update of the ResultTabViewModel to update all of the view
            SelectedResult.Update();

            //Snap Levels
            if (SelectedResult?.DraleliaCaseResult?[0].LevelResults != null)
            {
                // Each level stays NaN when its result is not found. The message carries all six
                // whatever the project type.
                var zTopOfWall = double.NaN;
                var zHeadWall = double.NaN;
                var zAnchorWall = double.NaN;
                var zToe = double.NaN;
                var zTopOfAnchorWall = double.NaN;
                var topAnchor = double.NaN;

                // For ULS or SLS alone, a level is taken only when exactly one result exists. For
                // UlsAndSls, the first result gives the ULS bottom and a second result gives the
                // SLS toe; for example, two results set both zAnchorWall and zToe.
                if (_scenarioManager.CurrentScenario.HasProjectAnchorWall)
                {
                    var anchorResults = DraleliaResult.GetWallResult(
                        WallDisplayType.AnchorWall,
                        SelectedResult.DraleliaCaseResult[0].ResultCase,
                        Combination);

                    if (anchorResults != null)
                    {
                        if (Combination == CombinationType.Uls)
                        {
                            zAnchorWall = anchorResults.Count == 1 ? anchorResults[0].GetZBottom() : double.NaN;
                        }
                        else if (Combination == CombinationType.Sls)
                        {
                            zToe = anchorResults.Count == 1 ? anchorResults[0].GetZBottom() : double.NaN;
                            // The SLS top of the anchor wall is sent only while the anchor wall is
                            // the displayed wall.
                            if (_scenarioManager.WallDisplayType == WallDisplayType.AnchorWall)
                                zTopOfAnchorWall = anchorResults.Count == 1 ? anchorResults[0].GetZtop() : double.NaN;
                        }
                        else
                        {
                            zAnchorWall = anchorResults.Count > 0 ? anchorResults[0].GetZBottom() : double.NaN;
                            zToe = anchorResults.Count == 2 ? anchorResults[1].GetZBottom() : double.NaN;
                            if (_scenarioManager.WallDisplayType == WallDisplayType.AnchorWall)
                                zTopOfAnchorWall = anchorResults.Count == 2 ? anchorResults[1].GetZtop() : double.NaN;
                        }
                    }
                    else
                    {
                        // When the selected case has no anchor-wall result, the levels come from
                        // all anchor-wall results, and the same count rules apply.
                        var allAnchorResults = DraleliaResult.GetWallResults(WallDisplayType.AnchorWall)?.ToList();
                        if (allAnchorResults != null && allAnchorResults.Count() > 0)
                        {
                            if (Combination == CombinationType.Uls)
                            {
                                zAnchorWall = allAnchorResults.Count == 1 ? allAnchorResults[0].GetZBottom() : double.NaN;
                            }
                            else if (Combination == CombinationType.Sls)
                            {
                                zToe = allAnchorResults.Count == 1 ? allAnchorResults[0].GetZBottom() : double.NaN;
                            }
                            else
                            {
                                zAnchorWall = allAnchorResults.Count > 0 ? allAnchorResults[0].GetZBottom() : double.NaN;
                                zToe = allAnchorResults.Count == 2 ? allAnchorResults[1].GetZBottom() : double.NaN;
                            }
                        }
                    }

                    // topAnchor is set only when the selected case has anchor-wall results, and it
                    // comes from the first one's global equilibrium.
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                    {
                        if (anchorResults != null)
                        {
                            topAnchor = anchorResults[0].GlobalEquilibriumResults.Za1;
                        }
                    }
                }

                // For the head wall, the SLS bottom is sent as zTopOfWall. Under UlsAndSls the
                // second result supplies it, and the first result supplies zHeadWall.
                if (_scenarioManager.CurrentScenario.HasProjectHeadWall)
                {
                    var headResults = DraleliaResult.GetWallResult(WallDisplayType.HeadWall,
                        SelectedResult.DraleliaCaseResult[0].ResultCase,
                        Combination);

                    if (headResults != null)
                    {
                        if (Combination == CombinationType.Uls)
                        {
                            zHeadWall = headResults.Count == 1 ? headResults[0].GetZBottom() : double.NaN;
                        }
                        else if (Combination == CombinationType.Sls)
                        {
                            zTopOfWall = headResults.Count == 1 ? headResults[0].GetZBottom() : double.NaN;
                        }
                        else
                        {
                            zHeadWall = headResults.Count > 0 ? headResults[0].GetZBottom() : double.NaN;
                            zTopOfWall = headResults.Count == 2 ? headResults[1].GetZBottom() : double.NaN;
                        }
                    }
                }

                // The token routes the message to the results drawing cut, together with the unit
                // system and combination used to draw the levels.
                Messenger.Send(new DrawDraleliaDrawingCutMessage(_scenarioManager.CurrentScenario, UndoRedoViewModel.CurrentSystemUnit, zHeadWall, zTopOfWall, zAnchorWall, zToe, zTopOfAnchorWall, topAnchor, Combination), "ResultDrawingCut");
            }
        }

        /// <summary>
        /// Rebuilds the case list before reselecting so the index points into the fresh list. It
        /// then raises every flag the view binds to, because the scenario may have changed.
        /// </summary>
        public override void Update()
        {
            ReloadCases();

            SelectResult(); 

            RaisePropertyChanged("IsDepth");
            RaisePropertyChanged("EnableOverLength");
            RaisePropertyChanged("ResultDisplayType");
            RaisePropertyChanged("ResultCaseList");
            RaisePropertyChanged("ResultCaseListSelectedIndex");
            RaisePropertyChanged("Combination");
            RaisePropertyChanged("SelectWorstCase");
            RaisePropertyChanged("SelectedWallListIndex");
            RaisePropertyChanged("IsCaseInError");
            RaisePropertyChanged("IsAnyCaseInErrorForThisSelection");
            RaisePropertyChanged("ShowSelectWorstCase");
            RaisePropertyChanged("IsAnyCaseInError");
            RaisePropertyChanged("ErrorToDisplay");
            RaisePropertyChanged("ScenarioErrors");
            RaisePropertyChanged("IsScenarioValidated");
            RaisePropertyChanged("IsGraphVisible");
            RaisePropertyChanged("ShowLengthOfPileWarningSls");
            RaisePropertyChanged("IsTablesVisible");
            RaisePropertyChanged("IsDetailsVisible");
            RaisePropertyChanged("ShowCombination");
            RaisePropertyChanged("ShowUlsAndSls");
            RaisePropertyChanged("IsEurocode");
            RaisePropertyChanged("ShowWallType");
            RaisePropertyChanged("ShowAnchorWall");
            RaisePropertyChanged("IsSls");
            RaisePropertyChanged("ShowDisplacement");
            RaisePropertyChanged("ShowHeadWall");
        }

        /// <summary>
        /// Keeps the selected case, not its position. For example, cases [1, 2, 3] with index 2
        /// (case 3), reloaded as [1, 3], give index 1.
        /// </summary>
        private void ReloadCases()
        {
            //Remember the old value to ensure we are allways sure on the current selection
            var currentSelectedCase = ResultCaseList.Count > ResultCaseListSelectedIndex 
                && ResultCaseListSelectedIndex >= 0 ? ResultCaseList[ResultCaseListSelectedIndex] : 0;

            // With a head wall and an anchor wall, each wall has its own cases, so the list is filtered by the
            // displayed wall. Otherwise the distinct cases of all results are listed.
            var caseList =  (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall) ?
                DraleliaResult?.Results.Where(x => x.WallType == WallList[SelectedWallListIndex]).DistinctBy(x => x.ResultCase).Select(x => x.ResultCase).ToList()
                : DraleliaResult?.Results.DistinctBy(x => x.ResultCase).Select(x => x.ResultCase).ToList();

            // With no result, the list and index are left unchanged. Otherwise a case that has
            // disappeared gives index -1, and SelectResult resets that to 0.
            if (caseList != null)
            {
                ResultCaseList.Clear();
                foreach (var pile in caseList)
                    ResultCaseList.Add(pile);

                _resultCaseListSelectedIndex = ResultCaseList.FindIndex(x => x == currentSelectedCase);
            }
        }

        /// <summary>
        /// The validator is rebuilt on each context change against the new current scenario. The
        /// DeltaE and PercentageOfF0 getters use it, so they need this call first.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);

            _scenarioValidatable = new DraleliaScenarioValidatable(
                _scenarioManager.CurrentScenario, _provider, false);
        }
    }
}
