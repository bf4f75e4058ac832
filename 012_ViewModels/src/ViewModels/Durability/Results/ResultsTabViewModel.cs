using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.ViewModels.Durability.Results.Data;
using ViewModels.ViewModels.Durability.Shared;
using Unity;
using ViewModels.Shared;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.ViewModels.Durability.Results
{
    /// <summary>
    /// This is the results tab: steel quantities, wall length, and the per-load details with the
    /// currently selected load.
    /// </summary>
    public class ResultsTabViewModel : HandleConversionViewModel<IDurabilityScenario>, IResultsTabViewModel
    {
        #region Constructor

        public ResultsTabViewModel() : base()
        {
      
        }

        [InjectionConstructor]
        public ResultsTabViewModel(IResultsIndicatorViewModel ResultsIndicator, IDataProvider dataProvider, IMessenger messenger) 
            : base (messenger, RegisterToken.All)
        {
            this.ResultsIndicator = ResultsIndicator;
            // The tab registers itself as the undo root for its bindings.
            UndoRootValue = this;
            _dataProvider = dataProvider;
        }
        #endregion

        #region Fields

        private bool _isResultsComputed;
        private int _selectedLoadResultIndex;

        #endregion

        #region Properties

        public bool IsCalculationMethodEC3
        {
            get { return CalculationMethod == CalculationMethod.EC3; }
        }
        /// <summary>
        /// View Model for the result indicator 
        /// </summary>
        public IResultsIndicatorViewModel ResultsIndicator
        {
            get; set;
        }

        /// <summary>
        /// View Model for the sheet pile selected for the calculation
        /// </summary>
        public IReducedSheetPileViewModel SelectedSheetPile
        {
            get; set;
        }


        /// <summary>
        /// Indicates the calculation method
        /// </summary>
        private Common.Enums.CalculationMethod CalculationMethod
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod; }
        }

        /// <summary>
        /// Indicates whether the details (for EC3) can be shown or not
        /// </summary>
        public bool AreDetailsEC3ToShow
        {
            get { return CalculationMethod == Common.Enums.CalculationMethod.EC3 && _isResultsComputed && SelectedLoadResult != null; }
        }

        /// <summary>
        /// Indicates whether the details (for ASD) can be shown or not
        /// </summary>
        public bool AreDetailsASDToShow
        {
            // ASD details also require the selected load to allow the ASD view.
            get { return CalculationMethod == Common.Enums.CalculationMethod.ASD && _isResultsComputed && SelectedLoadResult != null && SelectedLoadResult.IsASDVisible; }
        }

        /// <summary>
        /// Steel quantities used for the calculation (in t)
        /// </summary>
        private Mass _steelQuantities
        {
            // The model total is in kilograms. Converting it to Mass lets the display pick tonnes
            // or short tons from the unit system.
            get { return Mass.FromKilograms(_wall.TotalSteelQuantity); }
        }

        /// <summary>
        /// Steel quantities used for the calculation (in t) : DON'T CHANGE THIS PROPERTY FOR SMALL QUANTITIES
        /// </summary>
        public string SteelQuantities
        {
            get { return _steelQuantities.FromTonOrShortTon(UndoRedoViewModel.CurrentSystemUnit); }
        }

        /// <summary>
        /// Total sheetpile length (in m)
        /// </summary>
        public Length _totalSheetPileLength
        {
            get { return Length.FromMeters(_wall.TotalSheetPileLength); }
        }

        /// <summary>
        /// Total sheetpile length (in m) : DON'T CHANGE THIS PROPERTY FOR SMALL QUANTITIES
        /// </summary>
        public string TotalSheetPileLength
        {
            // Two decimals are used in both metres and feet. For example, 12.345 m is shown as
            // 12.35.
            get { return _totalSheetPileLength.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit,"N2","F2"); }
        }

        /// <summary>
        /// Number of sheetpiles needed for the calculation
        /// </summary>
        public int NbSheetPilesNeeded
        {
            get { return _wall.NbSheetPilesNeeded; }
        }

        /// <summary>
        /// True if the steel quantities are not too high, false otherwise
        /// </summary>
        public bool SteelQuantitiesOk
        {
            get
            {
                // Zero or NaN tonnage means nothing valid was computed, so the quantity is flagged
                // as not OK.
                if (_steelQuantities.Tonnes == 0)
                    return false;
                if (double.IsNaN(_steelQuantities.Tonnes))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Shows the synthesis of the results
        /// </summary>
        public LoadResultViewModel LoadSynthesis { get; set; }
        /// <summary>
        /// Indicates if the synthesis must be show
        /// </summary>
        public bool IsSynthesisVisible { get; set; }


        /// <summary>
        /// View Model containing the analysis of the results given for each load
        /// </summary>
        public ObservableCollection<LoadResultViewModel> LoadResults { get; set; }

        /// <summary>
        /// Selected Load result being observed 
        /// </summary>
        public LoadResultViewModel SelectedLoadResult
        {
            get 
            {
                // This returns null when there are no results or no selection. The index is not
                // range-checked here, so it must stay below LoadResults.Count.
                if (LoadResults == null || _selectedLoadResultIndex == -1 || LoadResults.Count <= 0)
                    return null;

                return LoadResults[_selectedLoadResultIndex];
            }
            set 
            {
                // The setter only stores the position of a result that is in LoadResults, matched
                // by reference. Anything else, including null, clears the selection to -1.
                if (value == null)
                {
                    _selectedLoadResultIndex = -1;
                    return; ;
                }
                for(int i = 0 ; i < LoadResults.Count;i++)
                {
                    if(value == LoadResults[i])
                    {
                        _selectedLoadResultIndex = i;
                        return;
                    }
                }

                _selectedLoadResultIndex = -1;
                return;
            }
        }

        /// <summary>
        /// Selected Load result index for the binding
        /// </summary>
        public int SelectedLoadResultIndex
        {
            get
            {
                return _selectedLoadResultIndex;
            }
            set
            {
                if (_selectedLoadResultIndex == value)
                    return;

                // Deselection (-1) is turned into the first tab when results exist, so the list
                // never shows no selection while it has items.
                if(value ==-1 && LoadResults != null && LoadResults.Count !=0)
                {
                    _selectedLoadResultIndex = 0;
                }
                else
                {
                    _selectedLoadResultIndex = value;
                }
                
                if (SelectedLoadResultIndex != -1 &&LoadResults !=null&& LoadResults.Count >0)
                    ChangeSelectedResult(LoadResults[SelectedLoadResultIndex]);
                else
                    ChangeSelectedResult(null);

                RaisePropertyChanged("SelectedLoadResultIndex");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Action to trigger in order to update the viewmodel binded to the results
        /// </summary>
        public void ResultsComputed(OnResultsComputed message)
        {
            // A run that only redraws the graphics does not count as computed results, so the
            // detail panels stay hidden.
            if (message.ResultsComputationType != ResultsComputationType.OnlyGraphicalRepresentation)
                _isResultsComputed = true;
            else
                _isResultsComputed = false;
  
            // The previous selection is refreshed before the list may be replaced below.
            if (SelectedLoadResult != null)
                SelectedLoadResult.Update();
            // No results clears the synthesis, the list and the selection together, so the detail
            // panels have nothing stale to bind to.
            if (message.LoadResults == null)
            {
                IsSynthesisVisible = false;
                LoadResults = null;
                RaisePropertyChanged("IsSynthesisVisible");
                RaisePropertyChanged("LoadResults");
                ChangeSelectedResult(null);
                return;
            }

            // The results come from the message without a project context, so they get this tab's
            // scenario manager before they are bound.
            message.LoadResults.ForEach(x => x.SetProjectContext(_scenarioManager));

            LoadResults = new ObservableCollection<LoadResultViewModel>(message.LoadResults);
            LoadSynthesis = message.LoadSynthesis;
            IsSynthesisVisible = true;
            RaisePropertyChanged("LoadResults");
            RaisePropertyChanged("LoadSynthesis");
            RaisePropertyChanged("IsSynthesisVisible");

            // Select the first Result to show its details. This design select by default the first tab
            if (LoadResults != null && LoadResults.Count > 0)
            {
                // A kept index is reused when it is still valid. It falls back to the first result
                // when the new list is shorter or nothing was selected.
                if (SelectedLoadResultIndex >= LoadResults.Count || SelectedLoadResultIndex == -1)
                {
                    SelectedLoadResultIndex = 0;
                }
                // ChangeSelectedResult runs again here because assigning SelectedLoadResultIndex
                // returns early when the index is unchanged.
                if(SelectedLoadResultIndex!=-1)
                    ChangeSelectedResult(LoadResults[SelectedLoadResultIndex]);
            }

            //Update the result indicator
            ResultsIndicator.OnResultsComputed(message);
            RaisePropertyChanged("AreDetailsEC3ToShow");
            RaisePropertyChanged("AreDetailsASDToShow");
            RaisePropertyChanged("SelectedLoadResult");
        }

        /// <summary>
        /// Modifies the current results displayed and selects the sheetpile associated
        /// </summary>
        /// <param name="result"> New results to display </param>
        private void ChangeSelectedResult(LoadResultViewModel result)
        {
            // The sheet pile always follows the selected load, so the two never show different
            // loads.
            if (result != null)
            {
                SelectedLoadResult = result;
                SelectedSheetPile = result.SheetPile;
                SelectedLoadResult.Update();
                SelectedSheetPile?.Update();
            }
            else
            {
                SelectedLoadResult = null;
                SelectedSheetPile = null;
            }

            RaisePropertyChanged("SelectedLoadResult");
            RaisePropertyChanged("AreDetailsEC3ToShow");
            RaisePropertyChanged("AreDetailsASDToShow");
            RaisePropertyChanged("SelectedSheetPile");
        }
        #endregion

        #region Update

        public override void ResetValues()
        {
   
        }

        /// <summary>
        /// Synchronize view model with model values and construct its service if there are not defined 
        /// </summary>
        public override void SyncWithModel()
        {
            ResultsIndicator.SyncWithModel();
            SelectedSheetPile?.SyncWithModel();
            SelectedLoadResult?.SyncWithModel();
        }

        /// <summary>
        /// Update properties bounded with the view which are not directly linked with model
        /// </summary>
        public override void Update()
        {

            RaisePropertyChanged("ZIndex");
            RaisePropertyChanged("SteelQuantities");
            RaisePropertyChanged("TotalSheetPileLength");
            RaisePropertyChanged("NbSheetPilesNeeded");
            RaisePropertyChanged("SteelQuantitiesOk");
            RaisePropertyChanged("IsCalculationMethodEC3");
            ResultsIndicator.Update();
            SelectedSheetPile?.Update();
            SelectedLoadResult?.Update();
        }
        #endregion



        /// <summary>
        /// The selected sheet pile and load result also get the new project, so they read the same
        /// scenario as the tab.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            ResultsIndicator.SetProjectContext(project);
            SelectedSheetPile?.SetProjectContext(project);
            SelectedLoadResult?.SetProjectContext(project);
        }
    }
}
