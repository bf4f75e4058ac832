/*
 * Backs a dialog that creates or edits one anchor level of the current durability scenario. Load
 * picks the anchorage. In creation mode it asks the data provider for a new one; otherwise it uses
 * the Anchorage assigned beforehand. It then restores the selector fields and selects the matching
 * cases from the filtered lists. The waling, swivel, bolt and anchor-count selectors narrow the
 * Eurocode and eccentric case lists, and every setter calls Update to refresh bindings. Validate
 * writes the elevation and chosen cases back into Anchorage, sets the anchor wall case and
 * requests recommended values when creating or when the case changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Providers.Calculation;
using ViewModels.Shared;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Interfaces;
using Common;
using Common.Configuration;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using UnitsNet;
using ViewModels.Messages;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    /// <summary>
    /// Callers set CreationMode, and in edit mode Anchorage, before calling Load. After the window
    /// closes, IsValidated tells whether Validate or Cancel ended the dialog.
    /// </summary>
    public class AnchorCreationWizardViewModel : HandleDataViewModel<IDurabilityScenario>, IAnchorCreationWizardViewModel
    {

        #region Fields
        
        private IAnchorCalculationProvider _anchorCalculationProvider;
        private ICommand _validateCommand;
        private ICommand _cancelCommand;
        private IEurocodeAnchorCaseViewModel _eurocodeCasesSelected;
        private IEccentricAnchorCaseViewModel _eccentricCasesSelected;
        private bool _walingPresentSelected;
        private bool _swivelPresentSelected;
        private bool _boltPresentSelected;
        /// <summary>
        /// Starts at 1, the first entry of NumberOfAnchor, so a fresh dialog filters eccentric
        /// cases for a single anchor.
        /// </summary>
        private int _numberOfAnchorSelected = 1;
        /// <summary>
        /// Stored by Load so that Close can shut the dialog without a command parameter.
        /// </summary>
        private Window _window;
        
        #endregion

        #region Properties
        
        /// <summary>
        /// True means Load fetches a new anchor level and HasModeChanged stays false. False means
        /// the Anchorage already set is edited and its N values survive Validate.
        /// </summary>
        public bool CreationMode { get; set; } = true;

        /// <summary>
        /// These fixed true/false lists are only choices for the selectors; filtering is driven by
        /// the matching Selected properties.
        /// </summary>
        public ObservableCollection<bool> WalingPresent { get;} = new ObservableCollection<bool>()
        {
            true,
            false
        };
        
        public ObservableCollection<bool> SwivelPresent { get;} = new ObservableCollection<bool>()
        {
            true,
            false
        };

        public ObservableCollection<bool> BoltPresent { get;} = new ObservableCollection<bool>()
        {
            true,
            false
        };
        
        public ObservableCollection<int> NumberOfAnchor { get;} = new ObservableCollection<int>()
        {
            1,
            2
        };

        public List<IEurocodeAnchorCaseViewModel> EurocodeCases { get; }

        /// <summary>
        /// A new list is built on every read, so a property-changed notification from Update is
        /// enough to refresh the bound view.
        /// </summary>
        public List<IEurocodeAnchorCaseViewModel> FilteredEurocodeCases
        {
            get
            {
                // Only waling and swivel filter here; bolt and anchor count play no part. With
                // waling true and swivel false, only cases with exactly those two flags remain.
                var returnValues = new List<IEurocodeAnchorCaseViewModel>(EurocodeCases.Where(x => x.IsWalingPresent == WalingPresentSelected && x.IsSwivelPresent == SwivelPresentSelected));

                // In anchor mode the list is returned before the sheet-section test, so U-pile
                // restrictions never apply.
                if (ConfigurationHandler.DurabilityIsAnchorMode)
                    return returnValues;
                
                // When there is no sheet section, or its type is anything but Z, only cases
                // accepting a U pile remain. Only a Z section keeps the full filtered list.
                if (_scenarioManager.CurrentScenario.HeadWall.MainPicker?.SheetSection == null || _scenarioManager.CurrentScenario.HeadWall.MainPicker?.SheetSection?.Type != SheetPileType.ZPile)
                    returnValues.RemoveAll(x => !x.AcceptUPile);

                return returnValues;
            }
        }

        /// <summary>
        /// Unchanged values return early. Otherwise HasModeChanged and CanValidate are re-raised
        /// because both depend on the selection.
        /// </summary>
        public IEurocodeAnchorCaseViewModel EurocodeCasesSelected
        {
            get => _eurocodeCasesSelected;
            set
            {
                if (value == _eurocodeCasesSelected) 
                    return;
                
                _eurocodeCasesSelected = value;
                RaisePropertyChanged(nameof(HasModeChanged));
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(CanValidate));
            }
        }
        
        public List<IEccentricAnchorCaseViewModel> EccentricCases { get; }

        /// <summary>
        /// All four selectors must match. Since BoltPresentSelected reads false whenever waling is
        /// off, a no-waling filter shows only cases without a bolt.
        /// </summary>
        public List<IEccentricAnchorCaseViewModel> FilteredEccentricCases
        {
            get
            {
                return new List<IEccentricAnchorCaseViewModel>(EccentricCases.Where(x => x.IsWalingPresent == WalingPresentSelected && x.IsSwivelPresent == SwivelPresentSelected && x.IsBoltPresent == BoltPresentSelected && x.NumberOfAnchor == NumberOfAnchorSelected));
            }
        }
        
        public IEccentricAnchorCaseViewModel EccentricCasesSelected
        {
            get => _eccentricCasesSelected;
            set
            {
                if (value == _eccentricCasesSelected) 
                    return;
                
                _eccentricCasesSelected = value;
                RaisePropertyChanged(nameof(HasModeChanged));
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(CanValidate));
            }
        }

        /// <summary>
        /// Re-read by the view when Update raises Title after a language change.
        /// </summary>
        public string Title => LanguageProvider.Get("CreateAnchor");

        public double Width => 790;

        /// <summary>
        /// Minimum size equals the fixed size (790 by 435), so the dialog cannot be shrunk below
        /// it.
        /// </summary>
        public double MinWidth => Width;

        public double Height => 435;

        public double MinHeight => Height;

        public bool IsOpened { get; set; }

        public bool CanBeClosed => true;
        
        /// <summary>
        /// True in anchor mode even when the scenario reports no anchor wall.
        /// </summary>
        public bool IsAnchorWallPresent => _scenarioManager.CurrentScenario.IsAnchorWallPresent || ConfigurationHandler.DurabilityIsAnchorMode;

        /// <summary>
        /// Both commands are built on first read and then reused; their parameter is the dialog
        /// window, which they close.
        /// </summary>
        public ICommand ValidateCommand => _validateCommand ?? (_validateCommand = new RelayCommand<Window>(x => Validate(x)));

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand<Window>(x => Cancel(x)));

        public bool IsValidated { get; private set; }
        
        public bool IsCalculationMethodEurocode => _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35;

        /// <summary>
        /// In edit mode, compares the selection with the stored head-wall cases. Eccentric cases
        /// differ on Case, bolt count or anchor count; Eurocode cases differ on Case alone. A
        /// selection with no AnchorCase skips its comparison.
        /// </summary>
        public bool HasModeChanged
        {
            get
            {
                if (CreationMode)
                    return false;
                
                if (EccentricCasesSelected?.AnchorCase != null)
                {
                    if (Anchorage.HeadWallParameters.EccentricCase.Case != (EccentricCasesSelected.AnchorCase as IEccentricAnchorCase).Case 
                        || Anchorage.HeadWallParameters.EccentricCase.NumberOfBolt != (EccentricCasesSelected.AnchorCase as IEccentricAnchorCase).NumberOfBolt
                        || Anchorage.HeadWallParameters.EccentricCase.NumberOfAnchor != (EccentricCasesSelected.AnchorCase as IEccentricAnchorCase).NumberOfAnchor)
                        return true;
                }

                if (EurocodeCasesSelected?.AnchorCase != null)
                    if (Anchorage.HeadWallParameters.EurocodeCase.Case !=
                        (EurocodeCasesSelected.AnchorCase as IEurocodeAnchorCase).Case)
                        return true;

                return false;
            }
        }
        
        /// <summary>
        /// Must be assigned before Load in edit mode; Load replaces it when CreationMode is true.
        /// </summary>
        public IAnchorage Anchorage { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only in design mode does this build a sample EC35 scenario and a provider with null
        /// dependencies, just to list cases for the designer.
        /// </summary>
        public AnchorCreationWizardViewModel() : base(null, default(RegisterToken))
        {
            if (IsInDesignMode)
            {
                _scenarioManager = new DurabilityProject()
                {
                    CurrentScenario = new DurabilityScenario()
                    {
                        AnchorCalculationMethod = AnchorCalculationMethod.EC35
                    }
                };
                
                var anchorProvider = new AnchorCalculationProvider(null, null, null, null, null);

                EurocodeCases = new List<IEurocodeAnchorCaseViewModel>();
                anchorProvider.GetEurocodeCases().ForEach(x => EurocodeCases.Add(new EurocodeAnchorCaseViewModel(Messenger, x)));
                    
                EccentricCases = new List<IEccentricAnchorCaseViewModel>();
                anchorProvider.GetEccentricCases().ForEach(x => EccentricCases.Add(new EccentricAnchorCaseViewModel(Messenger, x)));
            }
        }

        /// <summary>
        /// The case lists are filled once here, each case wrapped in a view model sharing the
        /// messenger. Later filtering only narrows these lists.
        /// </summary>
        [InjectionConstructor]
        public AnchorCreationWizardViewModel(IMessenger messenger, IDataProvider dataProvider, IAnchorCalculationProvider anchorCalculationProvider) : base(messenger, RegisterToken.All)
        {
            _dataProvider = dataProvider;
            _anchorCalculationProvider = anchorCalculationProvider;
            UndoRootValue = this;

            EurocodeCases = new List<IEurocodeAnchorCaseViewModel>();
            anchorCalculationProvider.GetEurocodeCases().ForEach(x => EurocodeCases.Add(new EurocodeAnchorCaseViewModel(Messenger, x)));
            EccentricCases = new List<IEccentricAnchorCaseViewModel>();
            anchorCalculationProvider.GetEccentricCases().ForEach(x => EccentricCases.Add(new EccentricAnchorCaseViewModel(Messenger, x)));
        }

        #endregion

        #region Methods

        private void Validate(Window x)
        {
            // The elevation goes in first, converted from the internal Length to meters.
            Anchorage.ZHeadWall = _zAnchorWall.Meters;

            // Read before the case copies below. After them the stored cases equal the selection
            // and HasModeChanged would report no change.
            var hasChanged = HasModeChanged;
            
            // In edit mode these keep the N values held before the copies. They are written back
            // after the copies, so a replaced case keeps the user's N. For example, a stored
            // Eurocode N of 3 is still 3 afterwards.
            var n = 1;
            var n2 = 1;
            if (!CreationMode)
            {
                if (EccentricCasesSelected?.AnchorCase != null)
                    n2 = Anchorage.HeadWallParameters.EccentricCase.N;

                n = Anchorage.HeadWallParameters.EurocodeCase.N;
            }

            // Without an eccentric selection the stored eccentric case is left untouched.
            if (EccentricCasesSelected?.AnchorCase != null)
                Anchorage.HeadWallParameters.EccentricCase = (EccentricCasesSelected?.AnchorCase as IEccentricAnchorCase).CopyFrom();

            // Copied whenever one is selected, even under the eccentric method. Under that method
            // EurocodeCasesSelected may be null, and the level keeps its Eurocode case.
            Anchorage.HeadWallParameters.EurocodeCase = (EurocodeCasesSelected?.AnchorCase as IEurocodeAnchorCase)?.CopyFrom() ?? Anchorage.HeadWallParameters.EurocodeCase;

            // Under the eccentric method the anchor count comes from the dialog's own selector, and the bolt
            // count comes from the chosen eccentric case. Under Eurocode both follow from the
            // chosen Eurocode case.
            if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric)
            {
                Anchorage.NumberOfAnchor = NumberOfAnchorSelected;
                Anchorage.HeadWallParameters.EccentricCase.NumberOfBolt = EccentricCasesSelected.NumberOfBolt;
            }
            else
            {
                Anchorage.NumberOfAnchor = EurocodeCasesSelected.AnchorCase.NumberOfAnchor;
            }
            
            // The anchor wall case follows the swivel flag of the active method's head-wall case.
            // EC35 with a swivel gives Double_Case_D_A_E; no swivel gives Double_Case_C_A_E.
            if((_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 && Anchorage.HeadWallParameters.EurocodeCase.IsSwivelPresent)
               || (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric && Anchorage.HeadWallParameters.EccentricCase.IsSwivelPresent))
                Anchorage.AnchorWallParameters.EurocodeCase.Case = EnumEurocodeAnchoringCase.Double_Case_D_A_E;
            else
                Anchorage.AnchorWallParameters.EurocodeCase.Case = EnumEurocodeAnchoringCase.Double_Case_C_A_E;

            // Puts back the N values saved above, after the new cases have been copied in.
            if (!CreationMode)
            {
                if (EccentricCasesSelected?.AnchorCase != null)
                    Anchorage.HeadWallParameters.EccentricCase.N = n2;
                
                Anchorage.HeadWallParameters.EurocodeCase.N = n;
            }

            // Appliquer soit les valeurs par défaut de l'eurocode/todeschini
            if (CreationMode || hasChanged)
            {
                // Editing only the elevation, with the same case, keeps the anchorage's existing
                // values instead of recomputing them.
                _anchorCalculationProvider.GetRecommandedAnchorage(_scenarioManager.CurrentScenario, Anchorage);
            }

            IsValidated = true;
            // The result is set before closing so the caller reads it once the window is gone.
            x?.Close();
        }

        private void Cancel(Window x)
        {
            IsValidated = false;
            x?.Close();
        }

        /// <summary>
        /// Uses the window saved by Load; before Load the null check makes this do nothing.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        public void Load(Window window)
        {
            _window = window;

            // Reset so that a Validate from an earlier opening does not carry over.
            IsValidated = false;
            
            if (CreationMode)
            {
                // Creation starts from a new anchor level supplied by the data provider for the
                // current scenario.
                Anchorage = _dataProvider.GetAnchorLevel(_scenarioManager.CurrentScenario);
            }
            else
            {
                // Waling, bolt, swivel and anchor count are restored before the filtered lists are
                // read below. Otherwise the Find calls would search lists filtered by stale
                // selectors. The fields are written directly so Update is not raised for each one.
                if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                {
                    _walingPresentSelected = Anchorage.HeadWallParameters.EurocodeCase.IsWalingPresent;
                    _boltPresentSelected = Anchorage.HeadWallParameters.EurocodeCase.IsBoltPresent;
                    _swivelPresentSelected = Anchorage.HeadWallParameters.EurocodeCase.IsSwivelPresent;
                }
                else
                {
                    _walingPresentSelected = Anchorage.HeadWallParameters.EccentricCase.IsWalingPresent;
                    _numberOfAnchorSelected = Anchorage.HeadWallParameters.EccentricCase.NumberOfAnchor;
                    _boltPresentSelected = Anchorage.HeadWallParameters.EccentricCase.IsBoltPresent;
                    _swivelPresentSelected = Anchorage.HeadWallParameters.EccentricCase.IsSwivelPresent;
                }
            }

            // Written to the backing property, bypassing the ZAnchorWall setter and its range
            // check.
            _zAnchorWall = Length.FromMeters(Anchorage.ZHeadWall);
            // Each Eurocode case view model receives the scenario manager before the lookups read
            // the filtered list.
            EurocodeCases.ForEach(x => x.SetProjectContext(_scenarioManager));
            // Find returns null when no filtered case has the stored Case. The selection then
            // stays empty and, under EC35, CanValidate is false.
            EurocodeCasesSelected = FilteredEurocodeCases.Find(x => x.EurocodeAnchorCase.Case == Anchorage.HeadWallParameters.EurocodeCase.Case);
            // An eccentric match needs the same Case, anchor count and bolt count as the stored
            // eccentric case.
            EccentricCasesSelected = FilteredEccentricCases.Find(x => x.EccentricAnchorCase.Case == Anchorage.HeadWallParameters.EccentricCase.Case && x.NumberOfAnchor == Anchorage.HeadWallParameters.EccentricCase.NumberOfAnchor && x.NumberOfBolt == Anchorage.HeadWallParameters.EccentricCase.NumberOfBolt);
            
            // When creating, waling and anchor count are restored only after the selection. The
            // lookups above therefore still filter with the previous waling and anchor count values.
            if (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
            {
                _walingPresentSelected = Anchorage.HeadWallParameters.EurocodeCase.IsWalingPresent;
                _swivelPresentSelected = Anchorage.HeadWallParameters.EurocodeCase.IsSwivelPresent;
            }
            else
            {
                _boltPresentSelected = Anchorage.HeadWallParameters.EccentricCase.IsBoltPresent;
                _walingPresentSelected = Anchorage.HeadWallParameters.EccentricCase.IsWalingPresent;
                _numberOfAnchorSelected = Anchorage.HeadWallParameters.EccentricCase.NumberOfAnchor;
                _swivelPresentSelected = Anchorage.HeadWallParameters.EccentricCase.IsSwivelPresent;
            }
        }

        /// <summary>
        /// A language change simply re-raises everything in Update, which includes the translated
        /// Title.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            Update();
        }

        /// <summary>
        /// Empty overrides: this dialog has no values to reset or model state to resync.
        /// </summary>
        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// Raises the selectors, filtered lists, CanValidate and IsAnchorWallPresent. It does not
        /// raise the selected cases or HasModeChanged.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(WalingPresent));
            RaisePropertyChanged(nameof(WalingPresentSelected));
            RaisePropertyChanged(nameof(SwivelPresent));
            RaisePropertyChanged(nameof(SwivelPresentSelected));
            RaisePropertyChanged(nameof(BoltPresent));
            RaisePropertyChanged(nameof(BoltPresentSelected));
            RaisePropertyChanged(nameof(NumberOfAnchor));
            RaisePropertyChanged(nameof(NumberOfAnchorSelected));
            RaisePropertyChanged(nameof(FilteredEurocodeCases));
            RaisePropertyChanged(nameof(FilteredEccentricCases));
            RaisePropertyChanged(nameof(CanValidate));
            RaisePropertyChanged(nameof(IsAnchorWallPresent));
        }

        #endregion

        #region UndoRedoProperties

        /// <summary>
        /// Holds the anchor elevation as a Length; ZAnchorWall exposes it as text in the current
        /// unit system.
        /// </summary>
        public Length _zAnchorWall { get; set; }

        public string ZAnchorWall
        {
            get
            {
                // Each read re-runs the error check, marking the field in error when it is NaN or
                // above the head wall's ZTopSheetPile. With a 2.0 m top, 2.5 m is flagged.
                CheckFieldInError(nameof(ZAnchorWall), _zAnchorWall, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2),
                    x => x.IsNaN() || x > Length.FromMeters(_scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile), DataValueType.Z, null);
                    
                return _zAnchorWall.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }

            set
            {
                // A rejected entry keeps the elevation as it was (UnitsNet holds no NaN).
                _zAnchorWall = SetProperty(value, _zAnchorWall,
                    ZAnchorWall, nameof(ZAnchorWall), DataValueType.Z, _zAnchorWall,
                        x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2),
                        x => x.IsNaN() || x > Length.FromMeters(_scenarioManager.CurrentScenario.HeadWall.Geometry.ZTopSheetPile), null);
                    
                // Update follows so CanValidate, which requires non-empty elevation text, is
                // re-evaluated.
                Update();
            }
        }

        public bool CanValidate
        {
            get
            {
                // Only the selection for the active method counts. Under EC35 an eccentric
                // selection alone does not enable validation, and any other method gives false.
                return !ZAnchorWall.IsNullOrEmpty() &&
                       ((_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35 && EurocodeCasesSelected != null)
                        || (_scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.Eccentric && EccentricCasesSelected != null));
            }
        }
        
        /// <summary>
        /// There is no equality check; each set raises every Update notification, so the filtered
        /// lists rebuild even for an unchanged value.
        /// </summary>
        public bool WalingPresentSelected
        {
            get => _walingPresentSelected;
            // The current selection is not cleared when it leaves the rebuilt filtered list.
            set
            {
                _walingPresentSelected = value;
                Update();
            }
        }
        
        public bool SwivelPresentSelected
        {
            get => _swivelPresentSelected;
            set
            {
                _swivelPresentSelected = value;
                Update();
                    
            }
        }
        
        public bool BoltPresentSelected
        {
            get
            {
                // The stored bolt choice is kept while waling is off. Turning waling off and back
                // on restores a previous true without the user choosing it again.
                if (!_walingPresentSelected)
                    return false;
                
                return _boltPresentSelected;
            }
            set
            {
                _boltPresentSelected = value;
                Update();
            }
        }
        
        /// <summary>
        /// Filters only the eccentric list, and under the eccentric method Validate copies it to
        /// Anchorage.NumberOfAnchor.
        /// </summary>
        public int NumberOfAnchorSelected
        {
            get => _numberOfAnchorSelected;
            set
            {
                _numberOfAnchorSelected = value;
                Update();
            }
        }
        
        #endregion
    }
}
