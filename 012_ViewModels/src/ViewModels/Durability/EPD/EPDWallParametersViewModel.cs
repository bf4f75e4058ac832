/*
 * Exposes a wall's EPD settings to the view as text and flags: sheet pile type, recycling and
 * reuse figures, initial, minimum and cutting lengths, calculation method and transport lines.
 * Lengths and masses are converted between metric and imperial through CurrentSystemUnit. Each
 * editable string property reads and writes the abstract WallParameters or RealWallParameters
 * model. Its setter parses and validates through SetProperty, and its getter re-runs a Check* rule
 * through CheckFieldInError on every read, so Update re-validates fields whose limits depend on
 * other fields. Setters that write the model end by sending OnDataChangedMessage to
 * IDurabilityViewModel listeners, and the boolean toggles and the method index record an undo step
 * first. ResetValues or SyncWithModel must build the EPDTransports line collection before Update
 * or the line commands run; its change handler then keeps WallParameters.Transports in the same
 * order.
 */
using Business.Durability.EPD;
using Business.Durability.Enums;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Unity;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.EPD
{
    /// <summary>
    /// Managing the <see cref="IEPDWallParameters"/>
    /// </summary>
    public abstract class EPDWallParametersViewModel : HandleConversionViewModel<IDurabilityScenario>, IEPDWallParametersViewModel
    {
        #region Fields

        /// <summary>
        /// Cached count of the transport entries returned by _provider. It stays null until
        /// MaxEPDTransportLine is first read and is never cleared afterwards, so the count is fixed
        /// for the life of this view model.
        /// </summary>
        private int? _maxEPDTransportLineReal;

        #endregion

        #region Public Abstract properties        

        /// <summary>
        /// Transport, recycling, reuse, cutting and calculation-method values are read and written
        /// here. Derived classes may return the same object as RealWallParameters.
        /// </summary>
        public abstract IEPDWallParameters WallParameters { get; }
        /// <summary>
        /// Pile type, initial length and minimum length are read and written here, and cutting
        /// limits are computed from them.
        /// </summary>
        public abstract IEPDWallParameters RealWallParameters { get; }

        #endregion

        #region Public  properties
         

        /// <summary>
        /// The order matters: EpdCalculationMethodSelectedIndex is a position in this list, so
        /// BusinessPractices is 0, TimeOfUse is 1 and ReuseAndRecycle is 2.
        /// </summary>
        public ObservableCollection<EpdCalculationMethod> EpdCalculationMethods { get; set; } = new ObservableCollection<EpdCalculationMethod> { EpdCalculationMethod.BusinessPractices, EpdCalculationMethod.TimeOfUse, EpdCalculationMethod.ReuseAndRecycle };

        #endregion

        #region Constructors

        /// <summary>
        /// Passes no messenger and RegisterToken.None to the base.
        /// </summary>
        public EPDWallParametersViewModel() : base(null, RegisterToken.None)
        { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="EPDWallParametersViewModel" /> class.
        ///     This constructor will be used by Unity for dependency injection
        /// </summary>
        [InjectionConstructor]
        public EPDWallParametersViewModel(IMessenger messenger, IEPDScenario epdScenario) : base(messenger, RegisterToken.All)
        {
            // RealWallParameters is abstract, so this call runs the derived override before the
            // derived constructor body has run; that override must work without state set there.
            // Every injected instance starts as EcoPlus.
            EpdScenario = epdScenario;
            RealWallParameters.SheetPileType = SheetPileTypeEnum.EcoPlus;

            // The language has changed so update
            Messenger.Register<OnChangeLanguageMessage>(this, x => Update());
        }

        #endregion

        #region Commands 

        /// <summary>
        /// Get the command for 'Import From Steel Grades'
        /// </summary>
        public ICommand ImportFromSteelGradesCommand
        {

            // The command is created on first read and reused afterwards. The false argument is
            // RelayCommand's keepTargetAlive flag.
            get
            {
                if (_importFromSteelGradesCommand == null)
                {
                    _importFromSteelGradesCommand = new RelayCommand(() =>
                    {
                        ImportFromSteelGrades();
                    }, false);
                }
                return this._importFromSteelGradesCommand;
            }
        }
        /// <summary>
        /// Get the command for 'AddLine'
        /// </summary>
        public ICommand AddLineCommand
        {
            // CanExecute is _canAddLine, which turns false once the line count reaches
            // MaxEPDTransportLine.
            get
            {
                if (_addLineCommand == null)
                {
                    _addLineCommand = new RelayCommand(() =>
                    {
                        AddLine();
                    }, () => _canAddLine, false);
                }
                return this._addLineCommand;
            }
        }
        /// <summary>
        /// Get the command for 'RemoveLine'
        /// </summary>
        public ICommand RemoveLineCommand
        {
            // The int parameter is the 1-based line number that RemoveLine expects, not a list
            // index.
            get
            {
                if (_removeLineCommand == null)
                {
                    _removeLineCommand = new RelayCommand<int>(x =>
                    {
                        RemoveLine(x);
                    }, false);
                }
                return this._removeLineCommand;
            }
        }

        #endregion

        #region Units

        /// <summary>
        /// Reference mass of one tonne in metric or one short ton otherwise, formatted for display
        /// by SteelQuantities1T.
        /// </summary>
        private Mass _steelQuantities1T => CurrentSystemUnit == UnitSystem.Metric ? Mass.FromTonnes(1) : Mass.FromShortTons(1);
        public string SteelQuantities1T => _steelQuantities1T.FromTonOrShortTon(CurrentSystemUnit);

        /// <summary>
        /// TotalSteelQuantity is read as kilograms and formatted as tonnes or short tons.
        /// </summary>
        private Mass _steelQuantities => Mass.FromKilograms(_wall.TotalSteelQuantity);
        public string SteelQuantities => _steelQuantities.FromTonOrShortTon(CurrentSystemUnit);
        #endregion 

        #region Public properties 
        /// <summary>
        /// Steel and any type other than Eco or EcoPlus fall through to the SteelSheetPiles text.
        /// </summary>
        public string EPDTitle
        {
            get
            {
                if (RealWallParameters.SheetPileType == SheetPileTypeEnum.Eco)
                    return LanguageProvider.Get("EcoSheetPile");
                if (RealWallParameters.SheetPileType == SheetPileTypeEnum.EcoPlus)
                    return LanguageProvider.Get("EcoSheetPilePlus");
                return LanguageProvider.Get("SteelSheetPiles");
            }
        }
        /// <summary>
        /// The incoming value is never read. Any assignment while the type is not EcoPlus selects
        /// EcoPlus; an assignment when it is already EcoPlus does nothing.
        /// </summary>
        public bool IsEcoSheetPilePlus
        {
            get
            {
                return RealWallParameters.SheetPileType == SheetPileTypeEnum.EcoPlus;
            }
            set
            {
                if (RealWallParameters.SheetPileType == SheetPileTypeEnum.EcoPlus)
                    return;

                // The undo record holds the old and new pile types, written back through
                // RealSheetPileType.
                DefaultChangeFactory.Current.OnChanging(this, nameof(RealSheetPileType), RealWallParameters.SheetPileType, SheetPileTypeEnum.EcoPlus, $"{nameof(IsEcoSheetPilePlus)} Changed");
                RealWallParameters.SheetPileType = SheetPileTypeEnum.EcoPlus;
                RaisePropertyChanged(() => IsEcoSheetPilePlus);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        public bool IsSteelSheetPile
        {
            get
            {
                return RealWallParameters.SheetPileType == SheetPileTypeEnum.Steel;
            }
            // Works like IsEcoSheetPilePlus: assigning selects Steel unless it is already Steel.
            // The undo step is recorded under RealSheetPileType.
            set
            {
                if (RealWallParameters.SheetPileType == SheetPileTypeEnum.Steel)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(RealSheetPileType), RealWallParameters.SheetPileType, SheetPileTypeEnum.Steel, $"{nameof(IsSteelSheetPile)} Changed");
                RealWallParameters.SheetPileType = SheetPileTypeEnum.Steel;
                RaisePropertyChanged(() => IsSteelSheetPile);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Undo and redo of the pile type choice write the recorded type back through here.
        /// </summary>
        public SheetPileTypeEnum RealSheetPileType
        {
            get
            {
                return RealWallParameters.SheetPileType;
            }
            // Sends the data-changed message but raises no PropertyChanged of its own.
            set
            {
                RealWallParameters.SheetPileType = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// True only for a Z-pile section whose name does not contain "GU". With no section the
        /// name becomes empty and the result is false.
        /// </summary>
        public bool CanBeEcoSheetPilePlus
        {
            get
            {
                if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.ZPile ||
                    _wall?.MainPicker?.SheetSection?.Type == SheetPileType.ZPile)
                    return !(_wall?.MainPicker?.SheetSection?.Name ?? string.Empty).Contains("GU");

                return false;
            }
        }
        /// <summary>
        /// True when the main section's name contains "GU". It is false when the wall, picker or
        /// section is null.
        /// </summary>
        public bool CanBeSteelSheetPile
        {
            get
            {
                return (_wall?.MainPicker?.SheetSection?.Name ?? string.Empty).Contains("GU");
            }
        }

        public IEPDScenario EpdScenario { get; }
        /// <summary>
        /// Assigned from outside. It feeds HasCuttingError, GetCuttingErrorMessage and the
        /// times-used part of ResultWallTitle.
        /// </summary>
        public IEPDWallResultViewModel WallResult { get; set; }


        #endregion

        #region Private properties
       

        /// <summary>
        /// Upper bound on the number of transport lines. After the first read it comes from the
        /// cached _maxEPDTransportLineReal.
        /// </summary>
        int MaxEPDTransportLine
        {
            get
            {
                if (_maxEPDTransportLineReal == null)
                    _maxEPDTransportLineReal = _provider.GetEPDTransport().Count();
                return _maxEPDTransportLineReal.Value;
            }
        }

        bool _canAddLine => EPDTransports.Count < MaxEPDTransportLine;

        public bool ShowEPDTransportReal
        {
            get
            {
                return WallParameters.ShowTransportReal;
            }
        }
        /// <summary>
        /// Requires transports to be shown and at least one line with a non-zero Distance. Shown
        /// lines that all have zero distance give false.
        /// </summary>
        public bool ShowEPDTransportPrint
        {
            get
            {
                if (ShowEPDTransport && WallParameters.Transports.Count > 0)
                    return WallParameters.Transports.Exists(x => x.Distance != 0);
                return false;
            }
        }
        public bool ShowEPDTransport
        {
            get
            {
                return WallParameters.ShowTransport;
            }
            // The undo step is recorded under this property's own name, so undo writes the old
            // flag back through this setter.
            set
            {
                if (value == WallParameters.ShowTransport)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(ShowEPDTransport), WallParameters.ShowTransport, value, $"{nameof(ShowEPDTransport)} Changed");
                WallParameters.ShowTransport = value;
                RaisePropertyChanged(() => ShowEPDTransport);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

 
        /// <summary>
        /// When this is false, every Check* rule below reports no error, so the next read of each
        /// field clears its error state.
        /// </summary>
        public bool IsRecyclingAndReuse
        {
            get
            {
                return WallParameters.IsRecyclingAndReuse;
            }
            set
            {
                if (value == WallParameters.IsRecyclingAndReuse)
                    return;

                DefaultChangeFactory.Current.OnChanging(this, nameof(IsRecyclingAndReuse), WallParameters.IsRecyclingAndReuse, value, $"{nameof(IsRecyclingAndReuse)} Changed");
                WallParameters.IsRecyclingAndReuse = value;
                RaisePropertyChanged(() => IsRecyclingAndReuse);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

 
        /// <summary>
        /// If the steel length LSsp is known and at least MinLength, the message cites LSsp.
        /// Otherwise it cites MinLength through NoNaNMax(0). Example: LSsp 10 m with MinLength 8 m
        /// cites 10 m.
        /// </summary>
        string InitialLengthErrorMessage
        {
            get
            {
                if (_wall.SteelQuantities.LSsp >= RealWallParameters.MinLength && !double.IsNaN(_wall.SteelQuantities.LSsp))
                    return string.Format(LanguageProvider.GetError("InitialLengthError"), _wall.SteelQuantities.LSsp.ToStrMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
                else
                    return string.Format(LanguageProvider.GetError("InitialLengthErrorToMinValue"), RealWallParameters.MinLength.NoNaNMax(0).ToStrMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
            }
        }
        /// <summary>
        /// Returns true when the value is in error. The value must be positive, not below LSsp and
        /// strictly above MinLength. Example: with LSsp 10 m and MinLength 8 m, 9 m is an error and
        /// 11 m is accepted. A NaN LSsp or MinLength skips that bound.
        /// </summary>
        bool CheckInitialLength(Length x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (x.IsNaN() || x <= Length.Zero)
                return true;

            if (!double.IsNaN(_wall.SteelQuantities.LSsp) && x < Length.FromMeters(_wall.SteelQuantities.LSsp))
                return true;

            if (!double.IsNaN(RealWallParameters.MinLength) && x <= Length.FromMeters(RealWallParameters.MinLength))
                return true;

            return false;
        }

        /// <summary>
        /// The cut length per use in percentage mode. Example: a 12 m initial length with
        /// CuttingPercentage 25 gives 3 m.
        /// </summary>
        Length _lengthInPercentage => _initialLength * WallParameters.CuttingPercentage / 100;
        public string LengthInPercentage => _lengthInPercentage.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");

        /// <summary>
        /// The model stores meters. This backing property converts to and from Length, and setting
        /// it bypasses validation and undo.
        /// </summary>
        Length _initialLength
        {
            get
            {
                return Length.FromMeters(RealWallParameters.InitialLength);
            }
            set
            {
                RealWallParameters.InitialLength = value.Meters;
            }
        }
        public string InitialLength
        {
            get
            {
                // CheckFieldInError receives true when the value is valid, because the error check
                // is inverted. The getter re-runs validation on every read, so raising
                // PropertyChanged re-validates this field.
                CheckFieldInError(nameof(InitialLength), CheckInitialLength(_initialLength) == false, DataValueType.InitialLength, InitialLengthErrorMessage);
                return _initialLength.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // The entered text is converted from meters or feet by the lambda, checked by
                // CheckInitialLength, and the result is stored back in meters. The current length
                // is also passed as the fallback value.
                _initialLength = SetProperty(value, _initialLength,
                    this.InitialLength, nameof(this.InitialLength),
                    DataValueType.InitialLength,
                    _initialLength, (x) => x.ToMetersOrFeet(CurrentSystemUnit),
                    x => CheckInitialLength(x),
                    InitialLengthErrorMessage);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }


        /// <summary>
        /// Cites the current initial length as the limit, or uses the NoInitialLength text when the
        /// initial length is NaN.
        /// </summary>
        string MinLengthErrorMessage
        {
            get
            {
                var initialLength = RealWallParameters.InitialLength;
                if (!double.IsNaN(initialLength))
                    return string.Format(LanguageProvider.GetError("MinLengthError"), initialLength.ToStrMetersOrFeet(CurrentSystemUnit, "N2", "F2"));

                return LanguageProvider.GetError("NoInitialLength");
            }
        }
        /// <summary>
        /// Returns true when the value is in error. The minimum must be positive and strictly below
        /// InitialLength. Example: with InitialLength 12 m, 12 m is an error and 11.5 m is
        /// accepted.
        /// </summary>
        bool CheckMinLength(Length x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (x.IsNaN() || x <= Length.Zero)
                return true;

            if(!double.IsNaN(RealWallParameters.InitialLength) && x >= Length.FromMeters(RealWallParameters.InitialLength))
                return true;

            return false;
        }

        Length _minLength
        {
            get
            {
                return Length.FromMeters(RealWallParameters.MinLength);
            }
            set
            {
                RealWallParameters.MinLength = value.Meters;
            }
        }
        public string MinLength
        {
            get
            {
                // InitialLength and MinLength bound each other, so changing one can change the
                // other's validity; Update raises both so each is checked again.
                CheckFieldInError(nameof(MinLength), CheckMinLength(_minLength) == false, DataValueType.MinLength, MinLengthErrorMessage);
                return _minLength.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _minLength = SetProperty(value, _minLength,
                    this.MinLength, nameof(this.MinLength),
                    DataValueType.MinLength,
                    _minLength, (x) => x.ToMetersOrFeet(CurrentSystemUnit),
                    x => CheckMinLength(x),
                    MinLengthErrorMessage);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// How far the initial length exceeds the steel length LSsp, floored at zero. Example: 12 m
        /// against 10 m gives 2 m, and 9 m against 10 m gives 0.
        /// </summary>
        Length _deltaL
        {
            get
            {
                var deltaL = _initialLength - Length.FromMeters(_wall.SteelQuantities.LSsp);
                if (deltaL < Length.Zero)
                    return Length.Zero;
                else
                    return deltaL;
            }
        }
        public string DeltaL => _deltaL.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");


        /// <summary>
        /// Returns true when the value is in error: NaN or negative. There is no upper bound here,
        /// unlike CheckRecycle.
        /// </summary>
        bool CheckRecyclingRate(double x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (double.IsNaN(x) || x < 0)
                return true;

            return false;
        }
        public string RecyclingRate
        {
            get
            {
                CheckFieldInError(nameof(RecyclingRate), CheckRecyclingRate(WallParameters.RecyclingRate) == false, DataValueType.RecyclingRate, LanguageProvider.GetError("RecyclingRateError"));
                return WallParameters.RecyclingRate.FromDouble("N2", "");
            }
            set
            {
                // NaN is the fallback value passed to SetProperty, so text that cannot be parsed
                // is stored as NaN and then fails CheckRecyclingRate.
                WallParameters.RecyclingRate = SetProperty(value, WallParameters.RecyclingRate,
                    this.RecyclingRate, nameof(this.RecyclingRate),
                    DataValueType.RecyclingRate,
                    Double.NaN, (x) => x.ToDouble(),
                    x => CheckRecyclingRate(x), LanguageProvider.GetError("RecyclingRateError"));
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }





        public string Reuse
        {
            get
            {
                // Valid when recycling and reuse is off, or when Reuse holds a number. No range is
                // checked for Reuse itself.
                CheckFieldInError(nameof(Reuse), !WallParameters.IsRecyclingAndReuse || !double.IsNaN(WallParameters.Reuse), DataValueType.Reuse, LanguageProvider.GetError("ReuseError"));
                return WallParameters.Reuse.FromDouble("N2", "");
            }
            set
            {
                // The inline predicate returns true, meaning an error, only for NaN while
                // recycling and reuse is on.
                WallParameters.Reuse = SetProperty(value, WallParameters.Reuse,
                    this.Reuse, nameof(this.Reuse),
                    DataValueType.Reuse,
                    double.NaN, (x) => x.ToDouble(),
                    x => double.IsNaN(x) && WallParameters.IsRecyclingAndReuse, LanguageProvider.GetError("ReuseError"));
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }


        /// <summary>
        /// Returns true when the value is in error. Recycling must lie between 0 and 100 minus
        /// Reuse. Example: with Reuse 30, 70 is accepted and 75 is an error. A NaN Reuse makes the
        /// upper comparison false, so only NaN and negative values fail.
        /// </summary>
        bool CheckRecycle(double x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (double.IsNaN(x) || x < 0 || x > 100 - WallParameters.Reuse)
                return true;

            return false;
        }
        /// <summary>
        /// Reads and writes the same model field as RecyclingRate, but validates it with the
        /// stricter CheckRecycle and a message that cites the remaining share.
        /// </summary>
        public string Recycle    
        {
            get
            {
                CheckFieldInError(nameof(Recycle), CheckRecycle(WallParameters.RecyclingRate) == false, DataValueType.Recycle, 
                    string.Format(LanguageProvider.GetError("RecycleError"), (100 - WallParameters.Reuse).ToString()));
                return WallParameters.RecyclingRate.FromDouble("N2", "");
            }
            set
            {
                WallParameters.RecyclingRate = SetProperty(value, WallParameters.RecyclingRate,
                    this.Recycle, nameof(this.Recycle),
                    DataValueType.Recycle,
                    Double.NaN, (x) => x.ToDouble(),
                    x => CheckRecycle(x), string.Format(LanguageProvider.GetError("RecycleError"), (100 - WallParameters.Reuse).ToString()));
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Both limits are read in metric units because the value is a count, not a length.
        /// </summary>
        string TimesSSpUsedErrorMessage
        {
            get
            {
                return string.Format(LanguageProvider.GetError("TimesSSpUsedError"),
                    _provider.GetValidationData(DataValueType.TimesSSpUsed).MinValue(UnitSystem.Metric),
                    _provider.GetValidationData(DataValueType.TimesSSpUsed).MaxValue(UnitSystem.Metric));
            }
        }
        /// <summary>
        /// Returns true when the value is in error. int.MaxValue is the fallback passed to
        /// SetProperty in the setter, so it fails here. Zero and any cutting error reported by
        /// WallResult also fail.
        /// </summary>
        bool CheckTimesSSPUsed(int x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (int.MaxValue == x || x == 0 || HasCuttingError)
                return true;

            return false;
        }
        public string TimesSSpUsed
        {
            get
            {
                // When WallResult reports a cutting error, GetCuttingErrorMessage replaces the
                // range message with the expected use count and length.
                CheckFieldInError(nameof(TimesSSpUsed), !CheckTimesSSPUsed(WallParameters.TimesSSpUsed), DataValueType.TimesSSpUsed, GetCuttingErrorMessage(TimesSSpUsedErrorMessage));

                return WallParameters.TimesSSpUsed.FromInt("");
            }
            set
            {
                WallParameters.TimesSSpUsed = SetProperty(value, WallParameters.TimesSSpUsed,
                    this.TimesSSpUsed, nameof(this.TimesSSpUsed),
                    DataValueType.TimesSSpUsed,
                    int.MaxValue, (x) => x.ToInt(),
                    x => CheckTimesSSPUsed(x), GetCuttingErrorMessage(TimesSSpUsedErrorMessage));
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsCuttingPilesTypeLength
        {
            get
            {
                return CuttingPilesPerUseType == EPDCuttingPilesPerUseType.Length;
            }
        }
        public EPDCuttingPilesPerUseType CuttingPilesPerUseType
        {
            get
            {
                return WallParameters.CuttingPilesPerUseType;
            }
            // Sends the data-changed message without recording an undo step or raising
            // PropertyChanged. IsCuttingPilesTypeLength is read from this value.
            set
            {
                WallParameters.CuttingPilesPerUseType = value;
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// Returns true when the value is in error. The cut must be below InitialLength minus
        /// MinLength. Example: with 12 m and 8 m, a 4 m cut fails and 3.5 m passes the other
        /// checks. A NaN length makes the first comparison false, so it is caught by IsNaN on the
        /// return line.
        /// </summary>
        protected virtual bool CheckCuttingLength(Length x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (x.Meters >= RealWallParameters.InitialLength - RealWallParameters.MinLength)
                return true;

            return x.IsNaN() || x <= Length.Zero || HasCuttingError || x > Length.FromMeters(RealWallParameters.InitialLength);
        }
        private string GetCuttingLengthErrorMessage()
        {
            // Combines InitialLength with InitialLength minus MinLength through NoNaNMin. Example:
            // 12 m and 8 m put 12 and 4 into NoNaNMin. A NaN result selects the no-value text.
            var val = (RealWallParameters.InitialLength).NoNaNMin(RealWallParameters.InitialLength - RealWallParameters.MinLength);
            if (double.IsNaN(val))
                return LanguageProvider.GetError("CuttingLengthErrorNoValue");

            return string.Format(LanguageProvider.GetError("CuttingLengthEmptyError"), Length.FromMeters(val).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
        }
        Length _cuttingLength
        {
            get
            {
                return Length.FromMeters(WallParameters.CuttingLength);
            }
            set
            {
                WallParameters.CuttingLength = value.Meters;
            }
        }
        public string CuttingLength
        {
            get
            {
                CheckFieldInError(nameof(CuttingLength), CheckCuttingLength(_cuttingLength) == false, DataValueType.CuttingLength, GetCuttingLengthErrorMessage());
                return _cuttingLength.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _cuttingLength = SetProperty(value, _cuttingLength,
                    this.CuttingLength, nameof(this.CuttingLength),
                    DataValueType.CuttingLength,
                    _cuttingLength, (x) => x.ToMetersOrFeet(CurrentSystemUnit),
                    x => CheckCuttingLength(x), GetCuttingLengthErrorMessage());
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// False when no result, or no inner result, has been assigned yet.
        /// </summary>
        bool HasCuttingError => WallResult?.WallResult != null && WallResult.WallResult.HasCuttingError;

        /// <summary>
        /// Without a cutting error this returns the caller's standard message. Otherwise it picks
        /// the length or percentage text by CuttingPilesPerUseType; both are filled with the same
        /// expected count and length.
        /// </summary>
        private string GetCuttingErrorMessage(string standardError)
        {
            if (!HasCuttingError)
                return standardError;

            if (CuttingPilesPerUseType == EPDCuttingPilesPerUseType.Length)
                return string.Format(LanguageProvider.GetError("CuttingLengthError"), WallResult.WallResult.ExpectedTimesSSPAreUsed, WallResult.WallResult.ExpectedLength.ToString("F2"));

            return string.Format(LanguageProvider.GetError("CuttingPercentageError"), WallResult.WallResult.ExpectedTimesSSPAreUsed, WallResult.WallResult.ExpectedLength.ToString("F2"));
        }
        /// <summary>
        /// Returns true when the value is in error. The percentage of InitialLength must stay below
        /// InitialLength minus MinLength and lie in the range above 0 up to 100. Example: with 12 m
        /// and 8 m, 40 gives 4.8 m and fails, while 30 gives 3.6 m and passes.
        /// </summary>
        protected virtual bool CheckCuttingPercentage(double x)
        {
            if (!WallParameters.IsRecyclingAndReuse)
                return false;

            if (x * RealWallParameters.InitialLength/100 >= RealWallParameters.InitialLength - RealWallParameters.MinLength)
                return true;

            return double.IsNaN(x) || x <= 0 || x > 100 || HasCuttingError;
        }


        private string GetCuttingPercentageErrorMessage()
        {
            // The highest allowed percentage, passed through NoNaNMin with 100. Example: (12 - 8)
            // / 12 * 100 is 33.33 before that step.
            var val = ((RealWallParameters.InitialLength - RealWallParameters.MinLength) / RealWallParameters.InitialLength * 100).NoNaNMin(100);
            return string.Format(LanguageProvider.GetError("CuttingPercentageEmptyError"), val);
        }

        public string CuttingPercentage
        {
            get
            {
                CheckFieldInError(nameof(CuttingPercentage), CheckCuttingPercentage(WallParameters.CuttingPercentage) == false, DataValueType.CuttingPercentage, GetCuttingPercentageErrorMessage());
                return WallParameters.CuttingPercentage.FromDouble("N2", "");
            }
            set
            {
                WallParameters.CuttingPercentage = SetProperty(value, WallParameters.CuttingPercentage,
                    this.CuttingPercentage, nameof(this.CuttingPercentage),
                    DataValueType.CuttingPercentage,
                    Double.NaN, (x) => x.ToDouble(),
                    x => CheckCuttingPercentage(x), GetCuttingPercentageErrorMessage());
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// Builds "section name - mass unit", then adds " - times used : n" when recycling and
        /// reuse is on. With no section it returns an empty string.
        /// </summary>
        public virtual string ResultWallTitle
        {
            get
            {
                if (_wall?.MainPicker?.SheetSection == null)
                    return "";

                string str = string.Empty;
                str += _wall.MainPicker.SheetSection.Name + " - ";

                // Outside a project calculation the title shows one tonne or one short ton. In a
                // project it shows the wall's mass, which under TimeOfUse is computed from the
                // initial length.
                Mass steelQuantities = CurrentSystemUnit == UnitSystem.Metric ? Mass.FromTonnes(1) : Mass.FromShortTons(1);
                if (EpdScenario.CalculationType == EPDCalculationType.Project)
                {
                    if (WallParameters.EpdCalculationMethod == EpdCalculationMethod.TimeOfUse)
                        steelQuantities = Mass.FromKilograms(_wall.TotalSteelQuantityCalculated(RealWallParameters.InitialLength));
                    else
                        steelQuantities = Mass.FromKilograms(_wall.TotalSteelQuantity);
                }

                str += steelQuantities.FromTonOrShortTon(CurrentSystemUnit) + " " + UnitHandler.Instance.UnitTonOrShortTon;

                if(WallParameters.IsRecyclingAndReuse)
                {
                    // BusinessPractices shows this view model's own TimesSSpUsed. Reading that
                    // property also re-runs its validation. TimeOfUse shows the count from
                    // WallResult, and only when a result is assigned.
                    if (WallParameters.EpdCalculationMethod == EpdCalculationMethod.BusinessPractices)
                        str += " - " + LanguageProvider.Get("TimesSSPAreUsed") + " : " + TimesSSpUsed;
                    else if (WallParameters.EpdCalculationMethod == EpdCalculationMethod.TimeOfUse && WallResult != null)
                        str += " - " + LanguageProvider.Get("TimesSSPAreUsed") + " : " + WallResult.TimesSSpUsed;
                }

                return str;
            }
        }
        /// <summary>
        /// The -1 guard keeps the list from being indexed when the model's method is not in
        /// EpdCalculationMethods.
        /// </summary>
        public bool IsBusinessPractice
        {
            get
            {
                return _epdCalculationMethodSelectedIndex != -1 && EpdCalculationMethods[_epdCalculationMethodSelectedIndex] == EpdCalculationMethod.TimeOfUse;
            }
        }
        public bool IsNumberOfCycles
        {
            get
            {
                return _epdCalculationMethodSelectedIndex != -1 && EpdCalculationMethods[_epdCalculationMethodSelectedIndex] == EpdCalculationMethod.BusinessPractices;
            }
        }
        public bool IsReuseRecycle
        {
            get
            {
                return _epdCalculationMethodSelectedIndex != -1 && EpdCalculationMethods[_epdCalculationMethodSelectedIndex] == EpdCalculationMethod.ReuseAndRecycle;
            }
        }
        
        /// <summary>
        /// The resource key is the prefix plus the enum name, for example
        /// EpdCalculationMethod_TimeOfUse.
        /// </summary>
        public string EpdCalculationMethodTranslated
        {
            get
            {
                return LanguageProvider.Get("EpdCalculationMethod_" + WallParameters.EpdCalculationMethod.ToString());
            }
        }
        /// <summary>
        /// A linear search for the model's method in EpdCalculationMethods; it gives -1 when the
        /// method is absent. The setter indexes the list directly, so it must receive a valid
        /// index.
        /// </summary>
        private int _epdCalculationMethodSelectedIndex
        {
            get
            {
                for (int i = 0; i < EpdCalculationMethods.Count; i++)
                {
                    if(EpdCalculationMethods[i] == WallParameters.EpdCalculationMethod)
                        return i;
                }
                return -1;
            }
            set
            {
                WallParameters.EpdCalculationMethod = EpdCalculationMethods[value];
            }
        }
        public int EpdCalculationMethodSelectedIndex
        {
            get
            {
                return _epdCalculationMethodSelectedIndex;
            }
            set
            {
                // Ignoring -1 keeps the private setter from indexing out of range, for example
                // when a bound selector clears its selection.
                if (_epdCalculationMethodSelectedIndex == value || value == -1)
                    return;

                // The undo step stores old and new indexes under this property's name, so undo
                // replays through this guarded setter.
                DefaultChangeFactory.Current.OnChanging(this, nameof(EpdCalculationMethodSelectedIndex), _epdCalculationMethodSelectedIndex, value, $"{nameof(EpdCalculationMethodSelectedIndex)} Changed");
                _epdCalculationMethodSelectedIndex = value;
                RaisePropertyChanged(() => EpdCalculationMethodSelectedIndex);
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }


        ICommand _importFromSteelGradesCommand;
        ICommand _addLineCommand { get; set; }
        ICommand _removeLineCommand { get; set; }

        #endregion

        #region Multiple end user EPD part

        /// <summary>
        /// This collection and WallParameters.Transports are kept in the same order, with Number
        /// running 1, 2, 3... It is null until ResetValues or SyncWithModel builds it.
        /// </summary>
        public ObservableCollection<IEPDTransportViewModel> EPDTransports { get; set; }

        void AddLine()
        {
            var epdTransport = _dataProvider.Get<IEPDTransport>();
            // Numbering is 1-based, so the new line gets the current count plus one.
            epdTransport.Number = EPDTransports.Count + 1;

            // The model entry is added first. Adding the line to EPDTransports then fires
            // OnEPDTransportsChanged, which rebuilds Transports from the line view models, so the
            // entry appears only once.
            WallParameters.Transports.Add(epdTransport);
            // The new line shares this view model's UndoRootValue and _scenarioManager.
            var line = new EPDTransportViewModel(Messenger, epdTransport, WallParameters) { UndoRootValue = UndoRootValue, _scenarioManager = _scenarioManager };
            line.ResetValues();
            EPDTransports.Add(line);
            Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
        }

        void RemoveLine(int i)
        {

            // The argument is a 1-based line number, so index i - 1 is removed. The collection
            // removal that follows fires OnEPDTransportsChanged, which renumbers the remaining
            // lines.
            WallParameters.Transports.RemoveAt(i - 1);
            EPDTransports.RemoveAt(i - 1);
            RaisePropertyChanged(() => EPDTransports);
            Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
        }

        private void OnEPDTransportsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Records the collection change with the undo factory before the model list is
            // rebuilt.
            DefaultChangeFactory.Current.OnCollectionChanged(this, nameof(EPDTransports), EPDTransports, e, $"{nameof(EPDTransports)} CHANGED");

            // The model list is rebuilt from scratch in collection order. Whatever changed
            // EPDTransports, Transports then matches it, and both Number fields are renumbered
            // from 1.
            WallParameters.Transports.Clear();
            for (int i = 0; i < EPDTransports.Count; i++)
            {
                var epdTransport = EPDTransports[i].EpdTransport;
                epdTransport.Number = i + 1;
                WallParameters.Transports.Add(epdTransport);
                EPDTransports[i].Number = (i + 1);
                EPDTransports[i].Update();
            }
        }

        /// <summary>
        /// Replaces EPDTransports with a new collection built from the model list and numbers the
        /// model entries from 1. When reset is true, each line's values are reset.
        /// </summary>
        void SyncEPDTransport(bool reset)
        {
            EPDTransports = new ObservableCollection<IEPDTransportViewModel>();
            int i = 1;
            foreach (var transport in WallParameters.Transports)
            {
                transport.Number = i;
                var line = new EPDTransportViewModel(Messenger, transport, WallParameters) { UndoRootValue = UndoRootValue, _scenarioManager = _scenarioManager };
                if (reset)
                    line.ResetValues();
                EPDTransports.Add(line);
                i++;
            }
            // The handler is attached only after the initial lines are added, so building the
            // collection records no undo steps and does not rebuild the model list.
            EPDTransports.CollectionChanged += OnEPDTransportsChanged;
        }

        /// <summary>
        /// Copies the steel length LSsp into the initial length through the backing property. This
        /// skips validation, the undo record and PropertyChanged; only the data-changed message is
        /// sent.
        /// </summary>
        void ImportFromSteelGrades()
        {
            _initialLength = Length.FromMeters(_wall.SteelQuantities.LSsp);
            Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
        }

        #endregion

        #region public 

        /// <summary>
        /// Rebuilds the transport lines and resets each one. SyncWithModel rebuilds them while
        /// keeping the stored values.
        /// </summary>
        public override void ResetValues()
        {
            SyncEPDTransport(true);

        }
        public override void SyncWithModel()
        {
            SyncEPDTransport(false);
         
        }

        /// <summary>
        /// Raises change notifications for every bound property. String getters re-run their
        /// validation on read, so cross-field rules and translated messages are refreshed; this
        /// view model runs it when the language changes. EPDTransports must already exist, or the
        /// loop below fails.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(CuttingPilesPerUseType));
            RaisePropertyChanged(nameof(CuttingLength));
            RaisePropertyChanged(nameof(CuttingPercentage));
            RaisePropertyChanged(nameof(TimesSSpUsed));
            RaisePropertyChanged(nameof(RecyclingRate));
            RaisePropertyChanged(nameof(InitialLength));
            RaisePropertyChanged(nameof(MinLength));
            RaisePropertyChanged(nameof(DeltaL));
            RaisePropertyChanged(nameof(IsRecyclingAndReuse));
            RaisePropertyChanged(nameof(ShowEPDTransport));
            RaisePropertyChanged(nameof(ShowEPDTransportReal));
            RaisePropertyChanged(nameof(IsEcoSheetPilePlus));
            RaisePropertyChanged(nameof(IsSteelSheetPile));
            RaisePropertyChanged(nameof(CanBeEcoSheetPilePlus));
            RaisePropertyChanged(nameof(CanBeSteelSheetPile));
            RaisePropertyChanged(() => EPDTransports);
            // Each transport line refreshes its own bindings as well.
            foreach (var result in EPDTransports)
            {
                result.Update();
            }
            RaisePropertyChanged(() => WallResult);
            RaisePropertyChanged(nameof(ResultWallTitle));
            RaisePropertyChanged(nameof(EPDTitle));
            RaisePropertyChanged(() => Reuse);
            RaisePropertyChanged(() => Recycle);
            RaisePropertyChanged(() => EpdCalculationMethodSelectedIndex);
            RaisePropertyChanged(() => EpdCalculationMethods);
            RaisePropertyChanged(() => IsBusinessPractice);
            RaisePropertyChanged(() => IsNumberOfCycles);
            RaisePropertyChanged(() => IsReuseRecycle);
            RaisePropertyChanged(() => IsNumberOfCycles);
        }
        #endregion
    }
}
