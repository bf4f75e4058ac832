using Business.Durability.Interface;
using Business.Interfaces;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using ViewModels.Shared;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.Messages;
using CommonServiceLocator;

namespace ViewModels.ViewModels.Durability.Corrosion.Data
{
    /// <summary> CorrosionViewModel </summary>
    public class CorrosionViewModel : HandleConversionViewModel<IDurabilityScenario>, ICorrosionViewModel
    {
        #region Properties
        /// <summary> CorrosionTypesBack </summary>
        public ObservableCollection<CorrosionTableLineViewModel> CorrosionTypesBack { get; set; } = new ObservableCollection<CorrosionTableLineViewModel>();
        /// <summary> CorrosionTypesFront </summary>
        public ObservableCollection<CorrosionTableLineViewModel> CorrosionTypesFront { get; set; } = new ObservableCollection<CorrosionTableLineViewModel>();
        /// <summary> Model </summary>
        public ICorrosionValue Model { get; }
        /// <summary> _calculationProvider </summary>
        public IDurabilityCalculationProvider _calculationProvider { get; set; }
        /// <summary> Creates a new instance of <see cref="CorrosionViewModel"/>. </summary>
        public CorrosionViewModel(IMessenger messenger, ICorrosionValue corrosion, List<CorrosionTableLineViewModel> corrosionTypes)
            : base(messenger, RegisterToken.Durability)
        {
            messenger.Register<OnChangeLanguageMessage>(this, x => OnChangeLanguage(x));

            Model = corrosion;
            // The calculation provider is resolved through the service locator, not passed in the
            // constructor.
            _calculationProvider = ServiceLocator.Current.GetInstance<IDurabilityCalculationProvider>();
            CorrosionTypes = corrosionTypes;
        }
        #endregion Properties

        #region Corrosion Types
        /// <summary>
        /// Type of entry for corrosion: manual or structural
        /// </summary>
        public CorrosionEntryType _corrosionEntryType { get { return _wall.CorrosionRates.CorrosionType; } }
        /// <summary>
        /// Type of entry for corrosion if manual: provide values or enter CEC
        /// </summary>
        public ManualCorrosionEntryType _manualCorrosionEntryType {get { return _wall.CorrosionRates.ManualCorrosionEntryType; } }
        /// <summary>
        /// Bool indicating is we are in manual corrosion mode
        /// </summary>
        public bool IsCorrosionInManualmode{  get { return this._corrosionEntryType == CorrosionEntryType.Manual; } }
        /// <summary>
        /// List of corrosion types
        /// </summary>
        public List<CorrosionTableLineViewModel> CorrosionTypes
        {
            set
            {
                // The same item instances fill both lists, so an item's update is seen on both
                // sides.
                CorrosionTypesFront.Clear();
                CorrosionTypesBack.Clear();
                foreach (var item in value)
                {
                    CorrosionTypesFront.Add(item);
                    CorrosionTypesBack.Add(item);
                }
                RaisePropertyChanged("CorrosionTypesBack");
                RaisePropertyChanged("CorrosionTypesFront");
                // The indexes are raised after the lists are refilled so that the selectors
                // re-read the model-derived selection against the new items.
                RaisePropertyChanged("SelectedCorrosionBackIndex");
                RaisePropertyChanged("SelectedCorrosionFrontIndex");
                RaisePropertyChanged("CorrosionTypes");
            }
        }
        #endregion Corrosion Types

     

        #region Corrosion Front
        /// <summary> Return command of the currently selected type of corrosion either CEC or EC3 </summary>
        public CorrosionTableLineViewModel CorrosionTypeFront
        {
            get
            {
                // The getter returns null when the list is empty or the model's type matches no
                // entry.
                if (CorrosionTypesFront != null && CorrosionTypesFront.Count() > 0 && SelectedCorrosionFrontIndex >= 0)
                    return CorrosionTypesFront[SelectedCorrosionFrontIndex];
                else
                    return null;
            }
        }
        private int _selectedCorrosionFrontIndex
        {
            // No index is stored. It is recomputed from the model by matching Surroundings, so it
            // always reflects the model and is -1 when no entry matches.
            get { return CorrosionTypesFront.FindIndex(x => x.Surroundings == Model.CorrosionFrontType.Surroundings); }
            set
            {
                // An entry whose table line has no values cannot be chosen, so the selection moves
                // one step further in the direction the user moved: down when the new index is
                // below the current one, otherwise up.
                if (CorrosionTypesFront[value].CorrosionTableLine.Values == null)
                {
                    if (value < _selectedCorrosionFrontIndex)
                        value--;
                    else
                        value++;
                }
                // The selection is kept only as the table line written into the model. Reading the
                // index back finds that line again.
                Model.CorrosionFrontType = CorrosionTypesFront[value].CorrosionTableLine;
            }
        }
        /// <summary>
        /// The user can select the corrosion type on side 1, a button gives access to the parameters of the corrosion type if set on EC3
        /// </summary>
        public int SelectedCorrosionFrontIndex
        {
            get { return _selectedCorrosionFrontIndex; }
            set
            {
                // An index of -1 is ignored so that a selector losing its selection, for example
                // while the lists are cleared and refilled, does not overwrite the model's
                // corrosion type.
                if (_selectedCorrosionFrontIndex == value || value == -1) return;
                // Old and new indexes are recorded before the model changes so that undo can
                // restore the previous selection.
                DefaultChangeFactory.Current.OnChanging(this, "SelectedCorrosionFrontIndex", _selectedCorrosionFrontIndex, value, "SelectedCorrosionFrontIndex Changed");
                _selectedCorrosionFrontIndex = value;
                RaisePropertyChanged("SelectedCorrosionFrontIndex");
                RaisePropertyChanged("CorrosionValueFront");
                RaisePropertyChanged("TotalCorrosionValueFront");
                // Both visibility flags are raised because a change on either side can change what
                // the CIR selectors show.
                RaisePropertyChanged("ShowCIRFront");
                RaisePropertyChanged("ShowCIRBack");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary> Gets the total corrosion on front side as a Length </summary>
        public Length _totalCorrosionValueFront
        {
            get
            {
                return Length.FromMillimeters(_scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, Model, isFront: true));
            }
        }
        /// <summary> Gets the total corrosion on front side </summary>
        public string TotalCorrosionValueFront
        {
            get
            {
                return _totalCorrosionValueFront.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
            }
        }
        private Length _corrosionEC3Front
        {
            get
            {
                // The EC3 loss is evaluated with a factor of 1.0 over the current scenario's
                // service life.
                return Length.FromMillimeters(_scenarioManager.CurrentScenario.GetCorrosionEC3(Model.CorrosionFrontType, 1.0, _scenarioManager.CurrentScenario.ServiceLife));
            }
        }
        /// <summary> Gets the value of corrosion with the EC3 method of the front side </summary>
        public string CorrosionEC3Front
        {
            get
            {
                return _corrosionEC3Front.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
            }
        }
        /// <summary> Gets or sets the remaining section or corrosion rate on front side as a Length </summary>
        public Length _corrosionValueFrontRates
        {
            get
            {
                return Length.FromMillimeters(Model.CorrosionFrontRates);
            }
            set
            {
                Model.CorrosionFrontRates = value.Millimeters;
            }
        }
        /// <summary> Gets or sets the remaining section or corrosion rate on front side of the corrosion </summary>
        public Length _corrosionValueFrontTotal
        {
            get
            {
                return Length.FromMillimeters(Model.CorrosionFrontTotal);
            }
            set
            {
                Model.CorrosionFrontTotal = value.Millimeters;
            }
        }
        /// <summary> Gets or sets the remaining section or corrosion rate on front side of the corrosion
        /// </summary>
        public string CorrosionValueFront
        {
            get
            {
                // Total loss is edited in structural mode and in manual total-loss mode, otherwise
                // the rate is edited. Both share one property name, so errors and undo attach to
                // the same field.
                if(_corrosionEntryType == CorrosionEntryType.Manual && _manualCorrosionEntryType == ManualCorrosionEntryType.TotalLoss ||  _corrosionEntryType == CorrosionEntryType.EC3)
                {
                    CheckFieldInError("CorrosionValueFront", _corrosionValueFrontTotal, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionTotalLoss, LanguageProvider.GetError("CorrosionTotalError"));
                    // Total loss is shown with 2 decimals in metric and none in imperial. Rates
                    // below get 3 and 2, because a rate per year is a much smaller figure.
                    return _corrosionValueFrontTotal.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
                }
                else
                {
                    CheckFieldInError("CorrosionValueFront", _corrosionValueFrontRates, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionRates, LanguageProvider.GetError("CorrosionRatesError"));
                    return _corrosionValueFrontRates.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N3", "N2");
                }         
            }
            set
            {
                if (_corrosionEntryType == CorrosionEntryType.Manual && _manualCorrosionEntryType == ManualCorrosionEntryType.TotalLoss || _corrosionEntryType == CorrosionEntryType.EC3)
                {
                    // Text that does not parse becomes NaN, which the IsNaN check then reports
                    // with the total-loss message.
                    _corrosionValueFrontTotal = SetProperty(value, _corrosionValueFrontTotal, CorrosionValueFront, "CorrosionValueFront", DataValueType.CorrosionTotalLoss, _corrosionValueFrontTotal, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("CorrosionTotalError"));
                }
                else
                {
                    // Unparsed text likewise becomes NaN and is reported with the rate message.
                    _corrosionValueFrontRates = SetProperty(value, _corrosionValueFrontRates, CorrosionValueFront, "CorrosionValueFront", DataValueType.CorrosionRates, _corrosionValueFrontRates, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("CorrosionRatesError"));
                }
                RaisePropertyChanged("CorrosionValueFront");
                // The total depends on this value, so it is refreshed along with the field.
                RaisePropertyChanged("TotalCorrosionValueFront");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary> Gets the selected value of the corrosion impedimance ratio </summary>
        public double SelectedCIRFront
        {
            get
            {
                // The getter returns -1 when the selector is hidden or the index is outside the
                // grade's list, so callers can tell that no ratio applies.
                if (ShowCIRFront && SelectedCIRFrontIndex != -1 && SelectedCIRFrontIndex < CIRList.Count && CIRList != null)
                    return CIRList[SelectedCIRFrontIndex];
                else
                    return -1;
            }
        }
        /// <summary> Index of the selected CIR </summary>
        public int _selectedCIRFrontIndex
        {
            get
            {
                // When the section, grade or ratio list is missing, the index is -1. If the
                // model's ratio is not in the list, FindIndex also yields -1.
                return _wall.MainPicker.SheetSection?.Grade?.CorrosionImpedimentRatio?.FindIndex(x => x == Model.CIRFront) ?? -1;
            }
            set
            {
                // When the grade has no ratio list, the model falls back to a ratio of 1.
                var c = _wall.MainPicker.SheetSection?.Grade?.CorrosionImpedimentRatio?[value];
                Model.CIRFront = c != null ? (double)c : 1;
            }
        }
        /// <summary> Gets or sets the index of the selected CIR </summary>
        ///
        public int SelectedCIRFrontIndex
        {
            get { return _selectedCIRFrontIndex; }
            set
            {
                if (value == _selectedCIRFrontIndex) return;
                DefaultChangeFactory.Current.OnChanging(this, "SelectedCIRFrontIndex", _selectedCIRFrontIndex, value, "SelectedCIRFrontIndex Changed");
                _selectedCIRFrontIndex = value;
                RaisePropertyChanged("SelectedCIRFrontIndex");
                RaisePropertyChanged("ShowCIRFront");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());

            }
        }
        /// <summary> Boolean access indiciating whether the CIR combobox is to be displayed depending on the type of corrosion selected and the steel grade selected </summary>
        public bool ShowCIRFront
        {
            get
            {
                // Because && binds tighter than ||, manual entry shows the selector whenever the
                // grade has ratios. Structural entry also needs the front type to be one of
                // Constants.CIRTypes.
                return CIRList != null && CIRList.Count > 0 && (CorrosionTypeFront != null && Constants.CIRTypes.Contains(CorrosionTypeFront.Surroundings) && _corrosionEntryType == CorrosionEntryType.EC3 || _corrosionEntryType == CorrosionEntryType.Manual);
            }
        }
        #endregion Front

        #region Corrosion Back
        /// <summary> Return command of the currently selected type of corrosion either CEC or EC3 </summary>
        public CorrosionTableLineViewModel CorrosionTypeBack
        {
            get
            {
                // The back side returns null under the same conditions.
                if (CorrosionTypesBack != null && CorrosionTypesBack.Count() > 0 && SelectedCorrosionBackIndex >= 0)
                    return CorrosionTypesBack[SelectedCorrosionBackIndex];
                else
                    return null;
            }
        }


        private int _selectedCorrosionBackIndex
        {
            // This matches the front side: the index is recomputed from the model's back type by
            // Surroundings and is -1 when nothing matches.
            get { return CorrosionTypesBack.FindIndex(x => x.Surroundings == Model.CorrosionBackType.Surroundings); }
            set
            {
                // This mirrors the front side: an entry with null values is stepped over in the
                // direction of travel.
                if (CorrosionTypesBack[value].CorrosionTableLine.Values == null)
                {
                    if (value < _selectedCorrosionBackIndex)
                        value--;
                    else
                        value++;
                }
                Model.CorrosionBackType = CorrosionTypesBack[value].CorrosionTableLine;
            }
        }
        /// <summary>
        /// The user can select the corrosion type on side 2, a button gives access to the parameters of the corrosion type if set on EC3
        /// </summary>
        public int SelectedCorrosionBackIndex
        {
            get { return _selectedCorrosionBackIndex; }
            set
            {
                // This mirrors the front side: -1 is ignored so a cleared selector cannot wipe the
                // back type.
                if (_selectedCorrosionBackIndex == value || value == -1) return;
                DefaultChangeFactory.Current.OnChanging(this, "SelectedCorrosionBackIndex", _selectedCorrosionBackIndex, value, "SelectedCorrosionBackIndex Changed");
                _selectedCorrosionBackIndex = value;
                RaisePropertyChanged("SelectedCorrosionBackIndex");
                RaisePropertyChanged("CorrosionValueBack");
                RaisePropertyChanged("TotalCorrosionValueBack");
                // Both flags are raised here too, for the same reason as on the front side.
                RaisePropertyChanged("ShowCIRFront");
                RaisePropertyChanged("ShowCIRBack");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        private Length _corrosionEC3Back
        {
            get
            {
                // The back side uses the same factor of 1.0 over the scenario's service life.
                return Length.FromMillimeters(_scenarioManager.CurrentScenario.GetCorrosionEC3(Model.CorrosionBackType, 1.0, _scenarioManager.CurrentScenario.ServiceLife));
            }
        }
        /// <summary> Gets the value of corrosion with the EC3 method of the back side </summary>
        public string CorrosionEC3Back
        {
            get
            {
                return _corrosionEC3Back.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
            }
        }
        /// <summary> Gets or sets the remaining section or corrosion rate on back side of the corrosion </summary>
        public Length _corrosionValueBackTotal
        {
            get
            {
                return Length.FromMillimeters(Model.CorrosionBackTotal);
            }
            set
            {
                Model.CorrosionBackTotal = value.Millimeters;
            }
        }
        /// <summary> Gets or sets the remaining section or corrosion rate on back side of the corrosion </summary>
        public Length _corrosionValueBackRates
        {
            get
            {
                return Length.FromMillimeters(Model.CorrosionBackRates);
            }
            set
            {
                Model.CorrosionBackRates = value.Millimeters;

            }
        }
        /// <summary> Gets the total corrosion on back side </summary>
        public Length _totalCorrosionValueBack
        {
            get
            {
                return Length.FromMillimeters(_scenarioManager.CurrentScenario.GetTotalCorrosion(_wall, Model, isFront: false));
            }
        }
        /// <summary> Gets the total corrosion on back side </summary>
        public string TotalCorrosionValueBack
        {
            get
            {
                return _totalCorrosionValueBack.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
            }
        }
        /// <summary> Gets or sets the remaining section or corrosion rate on back side of the corrosion </summary>
        public string CorrosionValueBack
        {
            get
            {
                // The mode test matches the front side: total loss in structural or manual
                // total-loss mode, otherwise the rate.
                if (_corrosionEntryType == CorrosionEntryType.Manual && _manualCorrosionEntryType == ManualCorrosionEntryType.TotalLoss || _corrosionEntryType == CorrosionEntryType.EC3)
                {
                    CheckFieldInError("CorrosionValueBack", _corrosionValueBackTotal, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionTotalLoss, LanguageProvider.GetError("CorrosionTotalError"));
                    return _corrosionValueBackTotal.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
                }
                else
                {
                    CheckFieldInError("CorrosionValueBack", _corrosionValueBackRates, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionRates, LanguageProvider.GetError("CorrosionRatesError"));
                    return _corrosionValueBackRates.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N3", "N2");
                }
            }
            set
            {
                if (_corrosionEntryType == CorrosionEntryType.Manual && _manualCorrosionEntryType == ManualCorrosionEntryType.TotalLoss || _corrosionEntryType == CorrosionEntryType.EC3)
                {
                    // Unparsed text becomes NaN, which the error check then flags.
                    _corrosionValueBackTotal = SetProperty(value, _corrosionValueBackTotal, CorrosionValueBack, "CorrosionValueBack", DataValueType.CorrosionTotalLoss, _corrosionValueBackTotal, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("CorrosionTotalError"));
                }
                else
                {
                    _corrosionValueBackRates = SetProperty(value, _corrosionValueBackRates, CorrosionValueBack, "CorrosionValueBack", DataValueType.CorrosionRates, _corrosionValueBackRates, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("CorrosionRatesError"));
                }
                RaisePropertyChanged("CorrosionValueBack");
                RaisePropertyChanged("TotalCorrosionValueBack");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary> Gets the selected value of the corrosion impedimance ratio </summary>
        public double SelectedCIRBack
        {
            get
            {
                // This returns -1 under the same conditions as the front side.
                if (ShowCIRBack && SelectedCIRBackIndex != -1 && SelectedCIRBackIndex < CIRList.Count && CIRList != null)
                    return CIRList[SelectedCIRBackIndex];
                else
                    return -1;
            }
        }
        /// <summary> Index of the selected CIR </summary>
        public int _selectedCIRBackIndex
        {
            get
            {
             
                return _wall.MainPicker.SheetSection?.Grade?.CorrosionImpedimentRatio?.FindIndex(x => x == Model.CIRBack) ?? -1;
            }
            set
            {
                // This uses the same fallback as the front side: a ratio of 1 when the grade gives
                // no list.
                var c = _wall.MainPicker.SheetSection?.Grade?.CorrosionImpedimentRatio?[value];
                Model.CIRBack = c != null ? (double)c : 1;
            }
        }
        /// <summary> Gets or sets the index of the selected CIR </summary>
        public int SelectedCIRBackIndex
        {
            get { return _selectedCIRBackIndex; }
            set
            {
                if (value == _selectedCIRBackIndex) return;
                DefaultChangeFactory.Current.OnChanging(this, "SelectedCIRBackIndex", _selectedCIRBackIndex, value, "SelectedCIRBackIndex Changed");
                _selectedCIRBackIndex = value;
                RaisePropertyChanged("SelectedCIRBackIndex");
                RaisePropertyChanged("ShowCIRBack");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());

            }
        }
        /// <summary> Boolean access indiciating whether the CIR combobox is to be displayed depending on the type of corrosion selected and the steel grade selected </summary>
        public bool ShowCIRBack
        {
            get
            {
                // This follows the same precedence as the front side: manual mode needs only a
                // non-empty list, while structural mode also needs a CIR type on the back.
                return CIRList != null && CIRList.Count > 0 && (CorrosionTypeBack != null && Constants.CIRTypes.Contains(CorrosionTypeBack.Surroundings) && _corrosionEntryType == CorrosionEntryType.EC3 || _corrosionEntryType == CorrosionEntryType.Manual);
            }
        }
        /// <summary> Gets the list of CIR as double </summary>
        public List<double> CIRList
        {
            get
            {
                return _wall.MainPicker.SheetSection?.Grade?.CorrosionImpedimentRatio;
            }
        }
        #endregion Back
        #region others
 
        /// <summary> 
        /// Number of row in the table
        /// </summary>
        public int Number
        {
            get
            {
                return Model.Number;
            }
            set
            {
                if (value == Model.Number) return;
                Model.Number = value;
                RaisePropertyChanged("Number");
            }
        }


        #endregion others

        #region Corrosion
        /// <summary> Gets or sets the z of the corrosion as a Length</summary>
        public Length _z
        {
            get
            {
                return Length.FromMeters(Model.Z);
            }
            set
            {
                Model.Z = value.Meters;
            }
        }
        /// <summary> Gets or sets the z of the corrosion </summary>
        public string Z
        {
            get
            {
                // An elevation is in error when it does not parse or when it lies above the top of
                // the sheet pile. For example, with ZTop at 0.00 m, an entry of 0.50 is rejected.
                CheckFieldInError("Z", _z, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN() || x > ZTop, DataValueType.Z, LanguageProvider.GetError("ZCorrosionError"));
                return _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // Parse failures fall back to NaN so that the same check flags them.
                _z = SetProperty(value, _z, Z, "Z", DataValueType.Z, _z, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN() || x > ZTop, LanguageProvider.GetError("ZCorrosionError"));
                RaisePropertyChanged("Z");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary> Gets the z top of the corrosion as a Length, cannot set Z Protection above the Z top </summary>
        public Length ZTop
        {
            get
            {
                return Length.FromMeters(_wall.Geometry.ZTopSheetPile);
            }
        }
        #endregion Corrosion


        #region Protection
        private string GetProtectionMessage(int value)
        {
            var validationData = GetValidationData(DataValueType.Protection);
            var min = validationData.MinValue(UndoRedoViewModel.CurrentSystemUnit);
            var max = validationData.MaxValue(UndoRedoViewModel.CurrentSystemUnit);
            // This builds a message of the form "min ≤ value Years ≤ max", with the bounds in the
            // current unit system.
            return min + " ≤ " + value.FromInt("Years") + " ≤ " + max;
        }

        /// <summary> Gets or sets the protection time on front side </summary>
        public string ProtectionFront
        {
            get
            {
                // int.MaxValue marks text that did not parse, and negative years are rejected.
                CheckFieldInError("ProtectionFront", Model.ProtectionFront, x => x.ToInt(), x => x == int.MaxValue || x < 0, DataValueType.Protection, GetProtectionMessage(Model.ProtectionFront));
                return Model.ProtectionFront.FromInt();
            }
            set
            {
                // Text that does not parse is stored as int.MaxValue, which the check above then
                // reports.
                Model.ProtectionFront = SetProperty(value, Model.ProtectionFront, ProtectionFront, "ProtectionFront", DataValueType.Protection, int.MaxValue, x => x.ToInt(), x => x == int.MaxValue || x < 0, GetProtectionMessage(Model.ProtectionFront));
                RaisePropertyChanged("ProtectionFront");
                // Protection years change the computed loss, so the value and the total are
                // refreshed.
                RaisePropertyChanged("CorrosionValueFront");
                RaisePropertyChanged("TotalCorrosionValueFront");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());

            }
        }
        /// <summary> Gets or sets the protection time on back side </summary>
        public string ProtectionBack
        {
            get
            {
                CheckFieldInError("ProtectionBack", Model.ProtectionBack, x => x.ToInt(), x => x == int.MaxValue || x < 0, DataValueType.Protection, GetProtectionMessage(Model.ProtectionBack));
                return Model.ProtectionBack.FromInt();
            }
            set
            {
                // This uses the same int.MaxValue fallback as the front side.
                Model.ProtectionBack = SetProperty(value, Model.ProtectionBack, ProtectionBack, "ProtectionBack", DataValueType.Protection, int.MaxValue, x => x.ToInt(), x => x == int.MaxValue || x < 0, GetProtectionMessage(Model.ProtectionBack));
                RaisePropertyChanged("ProtectionBack");
                // Back protection years likewise change the back value and total.
                RaisePropertyChanged("CorrosionValueBack");
                RaisePropertyChanged("TotalCorrosionValueBack");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion Protection
        private void OnChangeLanguage(OnChangeLanguageMessage x)
        {
            // Each item refreshes its text for the new language before the lists are raised, so
            // the selectors show translated names.
            foreach (var item in CorrosionTypesFront)
            {
                item.Update();
            }
            foreach (var item in CorrosionTypesBack)
            {
                item.Update();
            }
            RaisePropertyChanged("CorrosionTypesBack");
            RaisePropertyChanged("CorrosionTypesFront");
        }

        /// <inheritdoc />
        public override void ResetValues()
        {
            // Writing index 0 stores the first entries into the model. A first corrosion entry
            // with no values is stepped over to the next one.
            _selectedCorrosionBackIndex = 0;
            _selectedCorrosionFrontIndex = 0;
            _selectedCIRFrontIndex = 0;
            _selectedCIRBackIndex = 0;
        }
        /// <inheritdoc />
        public override void SyncWithModel()
        {
            // An index of -1 means the model matches no entry, so the first entry is used.
            // Otherwise the matched line is written back so that the model holds the list's own
            // instance.
            if (_selectedCorrosionBackIndex == -1)
                _selectedCorrosionBackIndex = 0;
            else
                _selectedCorrosionBackIndex = _selectedCorrosionBackIndex; // Sync on dll
            if (_selectedCorrosionFrontIndex == -1)
                _selectedCorrosionFrontIndex = 0;
            else
                _selectedCorrosionFrontIndex = _selectedCorrosionFrontIndex; // Sync on dll
            // The same applies to the ratios: -1 falls back to the first, and otherwise the
            // matching ratio is rewritten to the model.
            if (_selectedCIRFrontIndex == -1)
                _selectedCIRFrontIndex = 0;
            else
                _selectedCIRFrontIndex = _selectedCIRFrontIndex; // Sync on dll
            if (_selectedCIRBackIndex == -1)
                _selectedCIRBackIndex = 0;
            else
                _selectedCIRBackIndex = _selectedCIRBackIndex; // Sync on dll
        }

        /// <inheritdoc />
        public override void Update()
        {
            // This raises every bound property so the row re-reads the model after an external
            // change, such as a unit switch or scenario reload.
            RaisePropertyChanged("CorrosionTypesBack");
            RaisePropertyChanged("CorrosionTypesFront");
            RaisePropertyChanged("CorrosionValueBack");
            RaisePropertyChanged("CorrosionEC3Back");
            RaisePropertyChanged("TotalCorrosionValueBack");
            RaisePropertyChanged("CorrosionValueFront");
            RaisePropertyChanged("CorrosionEC3Front");
            RaisePropertyChanged("TotalCorrosionValueFront");
            RaisePropertyChanged("SelectedCorrosionBackIndex");
            RaisePropertyChanged("SelectedCorrosionFrontIndex");
            RaisePropertyChanged("ProtectionFront");
            RaisePropertyChanged("ProtectionBack");
            RaisePropertyChanged("SelectedCIRBackIndex");
            RaisePropertyChanged("SelectedCIRFrontIndex");
            RaisePropertyChanged("Z");
            RaisePropertyChanged("Number");

            RaisePropertyChanged("ShowCIRBack");
            RaisePropertyChanged("ShowCIRFront");       
        }
    }
}
