using System;
using Business.Durability;
using Common.Enums;
using Common.Extensions;
using Providers.Calculation;
using GalaSoft.MvvmLight.Command;
using ViewModels.Shared;
using System.Collections.ObjectModel;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Common.Language;
using Business.Durability.Interface;
using ViewModels.Messages.Durability;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// WalingContextViewModel class
    /// </summary>
    /// <seealso cref="ViewModels.Shared.HandleConversionViewModel{Business.Durability.Interface.IDurabilityScenario}" />
    /// <seealso cref="ViewModels.ViewModels.Durability.Anchor.IWalingContextViewModel" />
    public class WalingContextViewModel : HandleConversionViewModel<IDurabilityScenario>, IWalingContextViewModel
    {

        #region Fields

        private IAnchorCalculationProvider _anchorProvider;

        #endregion Fields

        #region Properties

        // Enumerations

        /// <summary>
        /// Gets the waling types list.
        /// </summary>
        public ObservableCollection<WalingType> WalingTypes { get; }
            = new ObservableCollection<WalingType>();

        /// <summary>
        /// Gets the wallings list.
        /// </summary>
        public ObservableCollection<IWaling> Walings { get; set; }
            = new ObservableCollection<IWaling>();

        /// <summary>
        /// Gets the waling steel grades list.
        /// </summary>
        public ObservableCollection<ISteelGrade> WalingSteelGrades { get; } = new ObservableCollection<ISteelGrade>();

        /// <summary>
        /// Initializes a new instance of the <see cref="WalingContextViewModel"/> class.
        /// </summary>
        public WalingContextViewModel() : base(null, RegisterToken.None) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="WalingContextViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="anchorParameters"></param>
        /// <param name="anchorProvider">The anchor provider.</param>
        [InjectionConstructor]
        public WalingContextViewModel(IMessenger messenger, IAnchorCalculationProvider anchorProvider, IWallAnchorParameters anchorParameters, IAnchorage anchorage, IWall wall, bool isAnchorWall = false) : base(messenger, RegisterToken.Durability)
        {
            AnchorParameters = anchorParameters;
            _anchorProvider = anchorProvider;
            Anchorage = anchorage;
            _isAnchorWall = isAnchorWall;
            Wall = wall;
        }

        /// <summary>
        /// Gets or sets the anchorage.
        /// </summary>
        /// <value>The anchorage.</value>
         public IAnchorage Anchorage { get; set; }

        /// <summary>
        /// Gets or sets the wall.
        /// </summary>
        /// <value>The wall.</value>
         public IWall Wall { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is anchor wall.
        /// </summary>
        /// <value><c>true</c> if this instance is anchor wall; otherwise, <c>false</c>.</value>
        private bool _isAnchorWall { get; }

        /// <summary>
        /// Gets the name of the waling.
        /// </summary>
        public string WalingName
        {
            get { return _waling?.Waling?.Name; }
        }

        private IWalingContext _waling
        {
            get { return AnchorParameters.WalingContext; }
        }

        /// <summary>
        /// Gets or sets the anchor parameters.
        /// </summary>
        public IWallAnchorParameters AnchorParameters { get; set; }

        /// <summary>
        /// Gets or sets the index of the selected waling types.
        /// </summary>
        /// <value>The index of the selected waling types.</value>
        private int _selectedWalingTypesIndex
        {
            get
            {
                // Returns -1 when the current type is not in the list or the list is null; the
                // public setter ignores -1, so such a state never clears the model through this
                // property.
                return WalingTypes?.FindIndex(x => x == _waling.Type) ?? -1;
            }
            set
            {
                // Any index below zero, or an empty list, stores null in the model instead of
                // throwing on the indexer.
                _waling.Type = value > -1 && WalingTypes.Count > 0
                    ? (WalingType?)WalingTypes[value]
                    : null;
            }
        }

        public int SelectedWalingTypesIndex
        {
            get { return _selectedWalingTypesIndex; }
            set
            {
                // -1 is what a WPF selector reports when its items are cleared, so it is ignored
                // to keep Refresh from wiping the stored type, size and grade.
                if (_selectedWalingTypesIndex == value || value == -1)
                    return;

                // The undo entry is recorded before the model changes, so it captures the old
                // index as the value to restore.
                DefaultChangeFactory.Current.OnChanging(this, "SelectedWalingTypesIndex", SelectedWalingTypesIndex, value, "SelectedWalingTypesIndex Changed");
                _selectedWalingTypesIndex = value;
                // After a type is chosen with no matching section, the first section is selected
                // so the wall always has a section to calculate with. This writes the model
                // directly and records no separate undo entry.
                if (_selectedWalingIndex == -1) _selectedWalingIndex = 0;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected wallings.
        /// </summary>
        /// <value>The index of the selected wallings.</value>
        private int _selectedWalingIndex
        {
            get
            {
                // Sections are matched by name rather than by reference, so a selection survives
                // Refresh filling the list with fresh objects of the same name.
                return Walings?.FindIndex(x => x.Name == _waling.Waling?.Name) ?? -1;
            }
            set
            {
                _waling.Waling = value > -1 && Walings.Count > 0
                    ? Walings[value]
                    : null;
            }
        }

        public int SelectedWalingIndex
        {
            get { return _selectedWalingIndex; }
            set
            {
                if (_selectedWalingIndex == value || value == -1)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, "SelectedWalingIndex", SelectedWalingIndex, value, "SelectedWalingIndex Changed");
                _selectedWalingIndex = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is method asd.
        /// </summary>
        /// <value><c>true</c> if this instance is method asd; otherwise, <c>false</c>.</value>
        public bool IsMethodAsd
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD; }
        }

        /// <summary>
        /// Gets the name of the steel grade.
        /// </summary>
        /// <value>The name of the steel grade.</value>
        public string SteelGradeName
        {
            get { return _waling?.SteelGrade?.Name; }
        }

        /// <summary>
        /// Gets or sets the index of the selected waling steel grades.
        /// </summary>
        /// <value>The index of the selected waling steel grades.</value>
        private int _selectedWalingSteelGradesIndex
        {
            // Steel grades are matched by reference, unlike sections; a grade object not in the
            // current list gives -1 and no selection is shown.
            get { return WalingSteelGrades?.FindIndex(x => ReferenceEquals(x, _waling.SteelGrade)) ?? -1; }
            set
            {
                _waling.SteelGrade = value > -1 && WalingSteelGrades.Count > 0
                    ? WalingSteelGrades[value]
                    : null;
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected waling steel grades.
        /// </summary>
        /// <value>The index of the selected waling steel grades.</value>
        public int SelectedWalingSteelGradesIndex
        {
            get { return _selectedWalingSteelGradesIndex; }
            set
            {
                if (_selectedWalingSteelGradesIndex == value || value == -1)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, "SelectedWalingSteelGradesIndex", SelectedWalingSteelGradesIndex, value, "SelectedWalingSteelGradesIndex Changed");
                _selectedWalingSteelGradesIndex = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        // Flags

        /// <summary>
        /// Gets a value indicating whether the check is only for checkWaling eurocode 7.6 is activated.
        /// </summary>
        /// <value><c>true</c> if [check eurocode76]; otherwise, <c>false</c>.</value>
        public bool CheckEurocode76
        {
            get
            {
                // Only the two Eurocode cases FiveF and OneB under the EC35 method
                // turn this on.
                return _scenarioManager.CurrentScenario.AnchorCalculationMethod ==
                       AnchorCalculationMethod.EC35 &&
                       (AnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case76 ||
                       AnchorParameters.EurocodeCase.Case == EnumEurocodeAnchoringCase.Case76_Swivel);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is checking waling, anchor or root anchor.
        /// </summary>
        /// <value><c>true</c> if [check waling]; otherwise, <c>false</c>.</value>
        public bool CheckWaling
        {
            // The waling check reads as on only for the ASD method; the stored flag is kept as
            // set, so switching back to ASD shows it again.
            get { return _waling.CheckWaling && _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD; }
            set
            {
                // The compare is against the stored flag, not the getter, so under a non-ASD
                // method setting true when already stored true does nothing.
                if (_waling.CheckWaling == value)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, "CheckWaling", CheckWaling, value, "CheckWaling Changed");
                _waling.CheckWaling = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        #region Values

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        private string _sErrorMessage
        {
            get
            {
                // The bounds are turned into strings in the current unit system so the error
                // message shows the limits as the user sees them.
                var iMin = _waling.SMin.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
                // A NaN minimum is shown as 0 so the message stays readable and Convert.ToDecimal
                // does not fail on it.
                if (iMin == double.NaN.ToString()) iMin = "0";
                var iMax = _waling.SMax.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
                // Both bounds are rounded to whole millimetres or inches; for example 1249.6 is
                // shown as 1250.
                iMin = Math.Round(Convert.ToDecimal(iMin)).ToString();
                iMax = Math.Round(Convert.ToDecimal(iMax)).ToString();
                return string.Format(LanguageProvider.GetError("WalingSError"), iMin, iMax);
            }
        }

        /// <summary>
        /// Gets the s.
        /// </summary>
        /// <value>The s.</value>
        private UnitsNet.Length _s
        {
            // A missing context maps to NaN, which the S validation below always flags as an
            // error.
            get { return _waling?.S == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(_waling.S); }
            set { _waling.S = value.Meters; }
        }

        /// <summary>
        /// Gets or sets the s.
        /// </summary>
        /// <value>The s.</value>
        public string S
        {
            get
            {
                // Validation runs in the getter so the error state is refreshed each time the
                // binding reads the value, including after a unit switch.
                CheckFieldInError("S", _s,
                    l => l.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit),
                    l => l.IsNaN() || l < UnitsNet.Length.FromMeters(_waling.SMin) || l > UnitsNet.Length.FromMeters(_waling.SMax),
                    DataValueType.Spacing,
                    _sErrorMessage
                    );

                return _s.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
            }
            set
            {
                // SetProperty parses the text in the current unit system; a rejected entry keeps
                // S as it was (UnitsNet holds no NaN).
                _s = SetProperty(value, _s, S, "S",
                    DataValueType.Spacing, _s,
                    l => l.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit),
                    l => l.IsNaN() || l < UnitsNet.Length.FromMeters(_waling.SMin) || l > UnitsNet.Length.FromMeters(_waling.SMax),
                    _sErrorMessage
                    );

                // Raised again so the text is shown in its normalised unit format even when the
                // entered text differed.
                RaisePropertyChanged(() => S);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the check is [is seismic].
        /// </summary>
        /// <value><c>true</c> if [is seismic]; otherwise, <c>false</c>.</value>
        public bool IsSeismic
        {
            get { return _waling.IsSeismic; }
            set
            {
                if (_waling.IsSeismic == value)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, "IsSeismic", IsSeismic, value, "IsSeismic Changed");
                _waling.IsSeismic = value;
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets the wy.
        /// </summary>
        /// <value>The wy.</value>
        private UnitsNet.Volume _wy
        {
            // The section properties Wy, SPrime and A are NaN until a section is selected, so the
            // fields show no number instead of throwing.
            get { return _waling?.Waling == null ? UnitsNet.Volume.FromCubicMeters(double.NaN) : UnitsNet.Volume.FromCubicMeters(_waling.Waling.Wy); }
        }

        /// <summary>
        /// Gets the wy.
        /// </summary>
        /// <value>The wy.</value>
        public string Wy
        {
            get { return _wy.FromCentimeters3OrInches3ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit); }
        }

        /// <summary>
        /// Gets the sprime.
        /// </summary>
        /// <value>The sprime.</value>
        private UnitsNet.Length _sPrime
        {
            get { return _waling?.Waling == null ? UnitsNet.Length.FromMeters(double.NaN) : UnitsNet.Length.FromMeters(_waling.Waling.SPrime); }
        }

        /// <summary>
        /// Gets the sprime.
        /// </summary>
        /// <value>The sprime.</value>
        public string SPrime
        {
            get { return _sPrime.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit); }
        }

        /// <summary>
        /// Gets the area.
        /// </summary>
        /// <value>The area.</value>
        private UnitsNet.Area _a
        {
            get { return _waling?.Waling == null ? UnitsNet.Area.FromSquareMeters(double.NaN) : UnitsNet.Area.FromSquareMeters(_waling.Waling.A); }
        }

        /// <summary>
        /// Gets the area.
        /// </summary>
        /// <value>The area.</value>
        public string A
        {
            get { return _a.FromCentimeters2OrInches2(UndoRedoViewModel.CurrentSystemUnit); }
        }

        /// <summary>
        /// Gets or sets the safety factor sf.
        /// </summary>
        /// <value>The safety factor sf.</value>
        private double _sf
        {
            // The safety factor is held on the current scenario, not on the waling context, so
            // every wall in that scenario shares it.
            get { return _scenarioManager.CurrentScenario.WalingSfFactor.Sf; }
            set { _scenarioManager.CurrentScenario.WalingSfFactor.Sf = value; }
        }

        /// <summary>
        /// Gets or sets the safety factor sf.
        /// </summary>
        /// <value>The safety factor sf.</value>
        public string Sf
        {
            get
            {
                // Only NaN is treated as invalid; zero and negative factors are accepted.
                CheckFieldInError("Sf", _sf, x => x.ToDouble(), x => double.IsNaN(x), DataValueType.WalingFS, LanguageProvider.GetError("SfError"));
                // Shown with two decimals, so 1.5 displays as 1.50.
                return _sf.FromDouble("N2", "");
            }
            set
            {
                _sf = SetProperty(value, _sf, Sf, "Sf", DataValueType.WalingFS, double.NaN, x => x.ToDouble(),
                    x => double.IsNaN(x), LanguageProvider.GetError("SfError"));

                RaisePropertyChanged(() => Sf);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is UPN.
        /// </summary>
        public bool IsUPN
        {
            get
            {
                return _waling != null && _waling.IsUPN;
            }
        }

        #endregion Values

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        private void Refresh()
        {
            // Each list is cleared and refilled in place rather than replaced, so existing
            // bindings to these collections stay attached.
            WalingTypes.Clear();

            if (_waling.WalingTypes != null)
            {
                foreach (var wt in _waling.WalingTypes)
                {
                    WalingTypes.Add(wt);
                }
            }

            Walings.Clear();

            if (_waling.Walings != null)
            {
                foreach (Business.Durability.Anchor.IWaling wt in _waling.Walings)
                {
                    Walings.Add(wt);
                }
            }

            WalingSteelGrades.Clear();

            if (_waling.WalingSteelGrades != null)
            {
                foreach (var wt in _waling.WalingSteelGrades)
                {
                    WalingSteelGrades.Add(wt);
                }
            }
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public override void Update()
        {
            // Lists are refilled before the index notifications, since the indexes are computed by
            // searching these lists.
            Refresh();
            RaisePropertyChanged(() => WalingTypes);
            RaisePropertyChanged(() => SelectedWalingTypesIndex);

            RaisePropertyChanged(() => Walings);
            RaisePropertyChanged(() => SelectedWalingIndex);

            RaisePropertyChanged(() => WalingSteelGrades);
            RaisePropertyChanged(() => SelectedWalingSteelGradesIndex);

            RaisePropertyChanged(() => A);
            RaisePropertyChanged(() => S);
            RaisePropertyChanged(() => Sf);
            RaisePropertyChanged(() => Wy);
            RaisePropertyChanged(() => SPrime);
            // CheckWaling is raised on every update because it depends on the calculation method
            // as well as the stored flag.
            RaisePropertyChanged(() => CheckWaling);
            RaisePropertyChanged(() => CheckEurocode76);
            RaisePropertyChanged(() => IsSeismic);
            RaisePropertyChanged(() => IsMethodAsd);
            RaisePropertyChanged(() => IsUPN);
        }

        #endregion Methods
    }
}
