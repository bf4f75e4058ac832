/*
 * Presents one anchor plate for editing as text fields and keeps the plate model in step with the
 * edits. Each dimension is held on the IPlate model in metres. It is shown in millimetres or
 * inches according to UndoRedoViewModel.CurrentSystemUnit, and every setter tells the durability
 * view models through an OnAnchorDataChangedMessage. Validity bounds for Ba, Ha and Ta come from
 * three interval calculators and feed into each other: Ba's bounds read Ta and Ha, Ha's read Ba
 * and Ta, and Ta's read Da and D, with the nut's Dsg text used by several of them. A companion
 * NutViewModel is built in the constructor and receives the undo root, project context, model
 * sync, updates and messenger disconnect that this class gets.
 */
namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    using Application_.Calculators;
    using Business.Durability.Anchor;
    using Business.Durability.Interface;
    using Business.Shared.Interface;
    using Common.Enums;
    using Common.Extensions;
    using Common.Language;
    using Common.Utils;
    using GalaSoft.MvvmLight.Messaging;
    using MonitoredUndo;
    using Providers.Calculation;
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using UnitsNet;
    using UnitSystem = Common.Enums.UnitSystem;
    using Unity;
    using global::ViewModels.Messages;
    using global::ViewModels.Messages.Durability;
    using global::ViewModels.Shared;

    /// <summary>
    /// Whether the plate sits on a bolt or is a back plate is fixed at construction and chooses the
    /// bound and check rules used throughout.
    /// </summary>
    public class BendingPlateViewModel : HandleConversionViewModel<IDurabilityScenario>, IBendingPlateViewModel
    {
        /// <summary>
        /// Wall, anchorage and wall-parameter models whose Eurocode case, sheet section and waling
        /// context are passed to the bound calculators on every read.
        /// </summary>
        private IWallAnchorParameters _wallParameters;
        private IWall _wall;
        private IAnchorage _anchorage;
        private IAnchorFixationContext _anchorContext;

        /// <summary>
        /// Fixed per instance; the pair selects the special U-pile Case76 branches for Ta and the
        /// non-EC35 Eurocode rule in IsPlateEurocode.
        /// </summary>
        private bool _isBolt;
        private bool _isBackPlate;

        private IAnchorCalculationProvider _anchorProvider;

        /// <summary>
        /// Each calculator returns a bound in millimetres, which the private _minValue and
        /// _maxValue properties wrap back into a Length.
        /// </summary>
        private ITaIntervalValidityCalculator _taIntervalValidityCalculator;
        private IHaIntervalValidityCalculator _haIntervalValidityCalculator;
        private IBaIntervalValidityCalculator _baIntervalValidityCalculator;

        /* Steel grade */
        public ObservableCollection<IPlateSteelGrade> SteelGrades { get; set; } = new ObservableCollection<IPlateSteelGrade>();

        /// <summary>
        /// Leaves Plate, Nut and every collaborator null and registers with no messenger, so only
        /// members that touch none of them can be used on such an instance.
        /// </summary>
        public BendingPlateViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// The two booleans come in as constructor arguments, so the container has to supply them
        /// when building this view model.
        /// </summary>
        [InjectionConstructor]
        public BendingPlateViewModel(
            IMessenger messenger,
            IPlate plate,
            IWallAnchorParameters wallParameters,
            IWall wall,
            IAnchorage anchorage,
            IAnchorFixationContext anchorContext,
            IAnchorCalculationProvider anchorProvider,
            bool isBolt,
            bool isBackPlate,
            ITaIntervalValidityCalculator taIntervalValidityCalculator,
            IHaIntervalValidityCalculator haIntervalValidityCalculator,
            IBaIntervalValidityCalculator baIntervalValidityCalculator)
                : base(messenger, RegisterToken.Durability)
        {
            this.Plate = plate;
            this._wallParameters = wallParameters;
            this._wall = wall;
            this._anchorage = anchorage;
            this._anchorContext = anchorContext;

            _anchorProvider = anchorProvider;
            _taIntervalValidityCalculator = taIntervalValidityCalculator;
            _haIntervalValidityCalculator = haIntervalValidityCalculator;
            _baIntervalValidityCalculator = baIntervalValidityCalculator;

            this._isBolt = isBolt;
            this._isBackPlate = isBackPlate;

            // The nut view model shares the same messenger and model objects; its Dsg text is read
            // by the Ba, Ha and Ta minimum calculations below.
            Nut = new NutViewModel(messenger, plate.Nut, plate, wallParameters, wall, anchorage, anchorContext, anchorProvider, isBolt, _isBackPlate);

            // Resets the plate to its smallest valid dimensions when the reset message arrives;
            // the lambda keeps this instance reachable from the messenger until it is
            // disconnected.
            messenger.Register<ResetPlateDataToMinValueCase76>(this, message =>
            {
                // Dsg is reset first because the Ba, Ha and Ta minima all read Nut.Dsg; the later
                // resets then use the suggested nut size.
                Nut.Dsg = Plate.SuggestedPlate.Nut.Dsg.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
                // Ba is set before Ha and Ta, so its minimum is computed from the Ha and Ta values
                // that were current before this reset. These writes go straight to Plate in
                // metres, not through the string setters, so no anchor-data message is sent from
                // this handler.
                Plate.Ba = _minValueBa.Meters;
                Plate.Ha = _minValueHa.Meters;
                // The two tests differ only in _isBackPlate, so together they reset Ta whenever
                // the section is a U-pile, the case is Case76 and the plate sits on a bolt.
                if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && !_isBackPlate)
                {
                    Plate.Ta = _minValueTa.Meters;
                }
                if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && _isBackPlate)
                {
                    Plate.Ta = _minValueTa.Meters;
                }
            });
        }

        public IPlate Plate { get; set; }

        public string SteelGradeName => Plate?.SteelGrade?.Name;

        #region EC3-1-1
        public virtual bool IsAnchorCalculationMethodEc35 => _scenarioManager.CurrentScenario.AnchorCalculationMethod == Business.Durability.Anchor.AnchorCalculationMethod.EC35;

        /// <summary>
        /// Binds as (!_isBolt &amp;&amp; _isBackPlate) || EC35: a back plate without a bolt always
        /// uses the Eurocode rules, and any plate does under EC35.
        /// </summary>
        private bool IsPlateEurocode => !_isBolt && _isBackPlate || IsAnchorCalculationMethodEc35;

        /// <summary>
        /// True only under EC35 with a U-pile sheet section; a missing wall, picker or section
        /// gives false.
        /// </summary>
        public bool ShowEurocodeAzProperties
        {
            get
            {
                if (IsAnchorCalculationMethodEc35)
                {
                    return _wall?.MainPicker?.SheetSection != null && _wall.MainPicker.SheetSection.Type == SheetPileType.UPile;
                }

                return false;
            }
        }

        /// <summary>
        /// True only under EC35, when the eccentric case has no swivel and the plate is not on a
        /// bolt.
        /// </summary>
        public virtual bool EccentricHasNoSwivel => _scenarioManager.CurrentScenario.AnchorCalculationMethod == Business.Durability.Anchor.AnchorCalculationMethod.EC35 && !_wallParameters.EccentricCase.IsSwivelPresent && !_isBolt;

        /// <summary>
        /// Plate.Fy is taken as megapascals; Fy formats it for the current unit system.
        /// </summary>
        private Pressure _fy => Pressure.FromMegapascals(Plate.Fy);

        public string Fy => _fy.FromMegaPascalOrKsi(UndoRedoViewModel.CurrentSystemUnit, "N0", "N2");

        /// <summary>
        /// Matches the selected grade by name, not by reference, so a grade object rebuilt with the
        /// same name is still found. A null collection or no grade on the plate gives -1.
        /// </summary>
        private int _steelGradesSelectedIndex
        {
            get
            {
                if (SteelGrades == null || Plate.SteelGrade == null)
                {
                    return -1;
                }

                return SteelGrades.FindIndex(x => x.Name == Plate.SteelGrade.Name);
            }

            // Writing -1 clears the plate's grade; any other index must be within SteelGrades, or
            // the collection indexer throws.
            set => Plate.SteelGrade = (SteelGrades != null && value != -1 ? SteelGrades[value] : null);
        }

        /// <summary>
        /// Public path for grade selection: unlike direct writes to the private property, it
        /// records an undo step and notifies listeners.
        /// </summary>
        public int SteelGradesSelectedIndex
        {
            get => _steelGradesSelectedIndex;
            set
            {
                // Ignores re-selecting the current grade and ignores -1, so the view cannot clear
                // the grade through this property.
                if (_steelGradesSelectedIndex == value || value == -1)
                {
                    return;
                }

                // The change is recorded with the old and new index before the write, so undo
                // restores the index rather than a grade object.
                DefaultChangeFactory.Current.OnChanging(this, "SteelGradesSelectedIndex", SteelGradesSelectedIndex, value, "SteelGradesSelectedIndex Changed");
                _steelGradesSelectedIndex = value;

                RaisePropertyChanged(nameof(SteelGradesSelectedIndex));
                RaisePropertyChanged(nameof(Fy));

                // Fy is raised too so bindings re-read it after the grade change; the message then
                // lets durability view models react to the new grade.
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        public INutViewModel Nut { get; set; }



        /// <summary>
        /// Under the Eurocode rules the message states the computed range in whole millimetres,
        /// whatever the unit system; if the minimum exceeds the maximum, no value can pass and a
        /// different message is returned.
        /// </summary>
        private string _baErrorMessage
        {
            get
            {
                if (IsPlateEurocode)
                {
                    // Both bounds are recomputed here from the current Ta, Ha and nut size, so the
                    // message follows every change to them.
                    if (_minValueBa > _maxValueBa)
                    {
                        return LanguageProvider.GetError("NoValidValueForPlateDimension");
                    }

                    // Example: bounds of 119.6 mm and 200.4 mm are shown as 120 and 200.
                    return string.Format(LanguageProvider.GetError("PlateBaError"), Math.Round(_minValueBa.Millimeters), Math.Round(_maxValueBa.Millimeters));
                }

                return LanguageProvider.GetError("PlateBaError");
            }
        }

        /// <summary>
        /// Converts between the model's metres and UnitsNet Length; every bound and check works on
        /// this value.
        /// </summary>
        private Length _ba
        {
            get => Length.FromMeters(Plate.Ba);
            set => Plate.Ba = value.Meters;
        }

        /// <summary>
        /// The upper Ba bound also depends on the nut size, the current Ta and Ha, the sheet
        /// section and the waling context, so editing any of them moves it.
        /// </summary>
        private Length _maxValueBa
        {
            get
            {
                double? fy = null;

                // Fy holds the formatted display text in MPa or ksi depending on the unit system,
                // so the value passed is always taken in MPa. An empty Fy leaves fy null
                // for the maximum, while the minimum below passes 0 instead.
                if (!(string.IsNullOrWhiteSpace(Fy)))
                {
                    fy = _fy.Megapascals;
                }

                // Nut.Dsg is display text in the current unit, so it is parsed back into a Length
                // before being handed over in millimetres.
                Length dsg = Nut.Dsg.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

                Length? s = null;

                // s stays null when the wall parameters or waling context are missing, and the
                // calculator then receives null.
                if (_wallParameters?.WalingContext?.S != null)
                {
                    s = Length.FromMeters(_wallParameters.WalingContext.S);
                }

                // The calculator works in millimetres; the result is turned back into a Length so
                // it can be compared with _ba.
                return Length.FromMillimeters(_baIntervalValidityCalculator.GetMax(
                    _wallParameters?.EurocodeCase?.Case,
                    _wall?.MainPicker?.SheetSection?.Type,
                    _wall?.MainPicker?.SheetSection,
                    s?.Millimeters,
                    _isBackPlate,
                    dsg.Millimeters,
                    _ta.Millimeters,
                    fy,
                    _ha.Millimeters,
                    _isBolt
                    ));
            }
        }

        /// <summary>
        /// Same inputs as the maximum, except that an empty Fy is passed as 0 rather than null.
        /// </summary>
        private Length _minValueBa
        {
            get
            {
                double? fy = null;

                if (!(string.IsNullOrWhiteSpace(Fy)))
                {
                    fy = _fy.Megapascals;
                }
                else
                {
                    fy = 0.0d;
                }

                Length dsg = Nut.Dsg.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);

                Length? s = null;

                if (_wallParameters?.WalingContext?.S != null)
                {
                    s = Length.FromMeters(_wallParameters.WalingContext.S);
                }

                return Length.FromMillimeters(
                    _baIntervalValidityCalculator.GetMin(
                    _wallParameters?.EurocodeCase?.Case,
                    _wall?.MainPicker?.SheetSection?.Type,
                    _wall?.MainPicker?.SheetSection,
                    s?.Millimeters,
                    _isBackPlate,
                    dsg.Millimeters,
                    _ta.Millimeters,
                    fy,
                    _ha.Millimeters,
                    _isBolt
                    ));
            }
        }

        /// <summary>
        /// Returns true when the value is in error. Under the Eurocode rules only the lower bound
        /// is enforced; otherwise both bounds apply once a sheet section exists. Example: with
        /// bounds of 120 and 200 mm, 250 mm passes under the Eurocode rules but fails otherwise,
        /// and 100 mm fails in both.
        /// </summary>
        private bool CheckBa(Length length)
        {
            // An unparsable entry arrives as NaN and is always an error.
            if (length.IsNaN())
            {
                return true;
            }

            if (IsPlateEurocode)
            {
                if (length < _minValueBa)
                {
                    return true;
                }
            }
            else if (!IsPlateEurocode)
            {
                // Without a sheet section, any non-NaN value is accepted outside the Eurocode
                // rules.
                if (_wall.MainPicker.SheetSection == null)
                {
                    return false;
                }

                if (_maxValueBa < length || length < _minValueBa)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each read re-runs validation against bounds computed from the current plate state before
        /// returning the formatted text.
        /// </summary>
        public string Ba
        {
            get
            {
                CheckFieldInError(nameof(Ba), _ba, CheckBa, _minValueBa, _maxValueBa, _baErrorMessage);
                return _ba.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            set
            {
                // A rejected entry keeps Ba as it was (UnitsNet holds no NaN).
                // The anchor data message is sent even when the value was rejected.
                _ba = SetProperty(value, _ba, Ba, nameof(Ba), _ba, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), CheckBa, _minValueBa, _maxValueBa, _baErrorMessage);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }



        /// <summary>
        /// Mirrors the Ba message: a whole-millimetre range under the Eurocode rules, or the
        /// no-valid-value text when the range is empty.
        /// </summary>
        private string _haErrorMessage
        {
            get
            {
                if (IsPlateEurocode)
                {
                    if (_minValueHa > _maxValueHa)
                    {
                        return LanguageProvider.GetError("NoValidValueForPlateDimension");
                    }

                    return string.Format(LanguageProvider.GetError("PlateHaError"), Math.Round(_minValueHa.Millimeters), Math.Round(_maxValueHa.Millimeters));
                }

                return LanguageProvider.GetError("PlateHaError");
            }
        }

        /// <summary>
        /// The upper Ha bound uses the waling flange width, the waling context value S and the
        /// current Ba, so a Ba edit changes it.
        /// </summary>
        private Length _maxValueHa
        {
            get
            {
                double? bw = null;
                // With no waling, bw stays null and the calculator receives null for the flange
                // width.
                if (_wallParameters?.WalingContext?.Waling != null)
                {
                    Length waling = Length.FromMeters(_wallParameters.WalingContext.Waling.WidthFlange);
                    bw = waling.Millimeters;
                }

                Length? s = null;
                if (_wallParameters?.WalingContext?.S != null)
                {
                    s = Length.FromMeters(_wallParameters.WalingContext.S);
                }

                return Length.FromMillimeters(
                    _haIntervalValidityCalculator.GetMax(
                    _wallParameters?.EurocodeCase?.Case,
                    _wall?.MainPicker?.SheetSection?.Type,
                    bw,
                    s?.Millimeters,
                    _isBackPlate,
                    _ba.Millimeters,
                    _isBolt
                    ));
            }
        }

        /// <summary>
        /// The lower Ha bound depends on the nut size and the current Ta, not on Ba.
        /// </summary>
        private Length _minValueHa
        {
            get
            {
                Length dsg = Nut.Dsg.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
                Length? s = null;
                if (_wallParameters?.WalingContext?.S != null)
                {
                    s = Length.FromMeters(_wallParameters.WalingContext.S);
                }

                return Length.FromMillimeters(
                    _haIntervalValidityCalculator.GetMin(
                    _wallParameters?.EurocodeCase?.Case,
                    _wall?.MainPicker?.SheetSection?.Type,
                    s?.Millimeters,
                    _isBackPlate,
                    dsg.Millimeters,
                    _ta.Millimeters,
                    _isBolt
                    ));
            }
        }

        /// <summary>
        /// Ha has no upper-bound check at all; outside the Eurocode rules any non-NaN value passes.
        /// </summary>
        private bool CheckHa(Length x)
        {
            if (x.IsNaN())
            {
                return true;
            }

            // Example: with a minimum of 80 mm under the Eurocode rules, 79 mm is an error and 500
            // mm is accepted.
            if (IsPlateEurocode && x < _minValueHa)
            {
                return true;
            }

            return false;
        }

        private Length _ha
        {
            get => Length.FromMeters(Plate.Ha);
            set => Plate.Ha = value.Meters;
        }

        public string Ha
        {
            get
            {
                CheckFieldInError(nameof(Ha), _ha, CheckHa, _minValueHa, _maxValueHa, _haErrorMessage);
                return _ha.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            set
            {
                _ha = SetProperty(value, _ha, Ha, nameof(Ha), _ha, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), CheckHa, _minValueHa, _maxValueHa, _haErrorMessage);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }



        /// <summary>
        /// Three sources feed the Ta message: the calculator range for U-pile Case76 bolt plates,
        /// the suggested Ta with the PlateT limits and grade limits for other Eurocode plates, or
        /// plain text outside the Eurocode rules.
        /// </summary>
        private string _taErrorMessage
        {
            get
            {
                if (IsPlateEurocode)
                {
                    // This test and the next differ only in _isBackPlate and return the same text,
                    // so together they cover every U-pile Case76 bolt plate.
                    if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && !_isBackPlate)
                    {
                        if (_minValueTa > _maxValueTa)
                        {
                            return LanguageProvider.GetError("IncorrectTaNoValidValue");
                        }

                        return string.Format(LanguageProvider.GetError("PlateTaError"), Math.Round(_minValueTa.Millimeters), Math.Round(_maxValueTa.Millimeters));
                    }

                    if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && _isBackPlate)
                    {
                        if (_minValueTa > _maxValueTa)
                        {
                            return LanguageProvider.GetError("IncorrectTaNoValidValue");
                        }

                        return string.Format(LanguageProvider.GetError("PlateTaError"), Math.Round(_minValueTa.Millimeters), Math.Round(_maxValueTa.Millimeters));
                    }

                    // The metric PlateT maximum is compared with the suggested Ta times 1000, i.e.
                    // it is treated as millimetres, and the smaller of it and the grade's MaxTa is
                    // used.
                    double max = _provider.GetValidationData(DataValueType.PlateT).MaxValueDouble(UnitSystem.Metric);

                    // If the suggested thickness already exceeds the allowed maximum, no value can
                    // be valid, so the no-valid-value text is returned.
                    if (Plate.SuggestedPlate.Ta * 1000 > Utils.NoNaNMin(max, Plate?.SteelGrade?.MaxTa))
                    {
                        return LanguageProvider.GetError("IncorrectTaNoValidValue");
                    }

                    // A NaN suggestion yields the same no-valid-value text, because no range can
                    // be stated.
                    if (double.IsNaN(Plate.SuggestedPlate.Ta))
                    {
                        return LanguageProvider.GetError("IncorrectTaNoValidValue");
                    }
                    else
                    {
                        // The lower figure is the larger of the suggested Ta and the grade's
                        // MinTa; the upper limit is divided by 1000 to get back to metres before
                        // formatting.
                        string minWidth = Utils.NoNaNMax(Plate.SuggestedPlate.Ta, Plate?.SteelGrade?.MinTa).ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
                        string maxWidth = (Utils.NoNaNMin(max, Plate.SteelGrade?.MaxTa) / 1000).ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");

                        // Both texts are parsed as decimals and rounded to whole numbers, so a
                        // figure of 15.40 is shown as 15.
                        minWidth = Math.Round(Convert.ToDecimal(minWidth)).ToString();
                        maxWidth = Math.Round(Convert.ToDecimal(maxWidth)).ToString();

                        return string.Format(LanguageProvider.GetError("PlateTaError"), minWidth, maxWidth);
                    }
                }

                return LanguageProvider.GetError("PlateTaError");
            }
        }

        /// <summary>
        /// Returns true when Ta is in error. U-pile Case76 bolt plates use only the calculator
        /// minimum, and only under the Eurocode rules; all other plates are checked against the
        /// suggested Ta and the steel grade.
        /// </summary>
        private bool CheckTa(Length length)
        {
            if (length.IsNaN())
            {
                return true;
            }

            // This branch and the next are identical in effect and both return before the grade
            // check, so grade limits never apply to U-pile Case76 bolt plates.
            if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && !_isBackPlate)
            {
                if (IsPlateEurocode && length < _minValueTa)
                {
                    return true;
                }

                return false;
            }

            if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && _isBackPlate)
            {
                if (IsPlateEurocode && length < _minValueTa)
                {
                    return true;
                }

                return false;
            }

            // The grade check applies whenever a grade is set, even outside the Eurocode rules; it
            // receives metres.
            if ((IsPlateEurocode && length < Length.FromMeters(Plate.SuggestedPlate.Ta)) || (Plate?.SteelGrade != null && !Plate.SteelGrade.IsTaOk(length.Meters)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The model stores Ta in metres; the minima of Ba and Ha read this value.
        /// </summary>
        private Length _ta
        {
            get => Length.FromMeters(Plate.Ta);
            set => Plate.Ta = value.Meters;
        }

        /// <summary>
        /// The upper Ta bound depends on Da, and the lower one below also on D and the nut size,
        /// yet the Da and D setters raise no change for Ta, so Ta is re-checked only when its
        /// getter is read again, e.g. after Update.
        /// </summary>
        private Length _maxValueTa => Length.FromMillimeters(_taIntervalValidityCalculator.GetMax(_wallParameters?.EurocodeCase?.Case, _wall?.MainPicker?.SheetSection, _isBackPlate, _da.Millimeters, _isBolt));

        private Length _minValueTa
        {
            get
            {
                Length dsg = Nut.Dsg.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit);
                return Length.FromMillimeters(_taIntervalValidityCalculator.GetMin(_wallParameters?.EurocodeCase?.Case, _wall?.MainPicker?.SheetSection, _isBackPlate, dsg.Millimeters, _da.Millimeters, _d.Millimeters, _isBolt));
            }
        }

        /// <summary>
        /// U-pile Case76 bolt plates are validated against the calculator range; every other plate
        /// is validated against the PlateT validation data.
        /// </summary>
        public string Ta
        {
            get
            {
                // Both Case76 branches run the same code, so only the non-Case76 path differs.
                if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && !_isBackPlate)
                {
                    CheckFieldInError(nameof(Ta), _ta, CheckTa, _minValueTa, _maxValueTa, _taErrorMessage);
                    return _ta.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
                }

                if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && _isBackPlate)
                {
                    CheckFieldInError(nameof(Ta), _ta, CheckTa, _minValueTa, _maxValueTa, _taErrorMessage);
                    return _ta.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
                }

                // This overload takes the PlateT data type in place of explicit bounds, together
                // with a text-to-length converter.
                CheckFieldInError(nameof(Ta), _ta, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), CheckTa, DataValueType.PlateT, _taErrorMessage);
                return _ta.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            // The setter uses the same branching as the getter so a value is validated with the
            // rules under which it is shown; each branch sends the anchor-data message.
            set
            {
                if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && !_isBackPlate)
                {
                    _ta = SetProperty(value, _ta, Ta, nameof(Ta), _ta, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), CheckTa, _minValueTa, _maxValueTa, _taErrorMessage);
                    Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
                }
                else if (_wall?.MainPicker?.SheetSection?.Type == SheetPileType.UPile && _wallParameters?.EurocodeCase?.Case == EnumEurocodeAnchoringCase.Case76 && _isBolt && _isBackPlate)
                {
                    _ta = SetProperty(value, _ta, Ta, nameof(Ta), _ta, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), CheckTa, _minValueTa, _maxValueTa, _taErrorMessage);
                    Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
                }
                else
                {
                    // Here the PlateT data type, not computed bounds, decides the limits for the
                    // non-Case76 path.
                    _ta = SetProperty(value, _ta, Ta, nameof(Ta), DataValueType.PlateT, _ta, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), CheckTa, _taErrorMessage);
                    Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
                }
            }
        }



        /// <summary>
        /// States the suggested D as the lower limit and the Plate validation maximum as the upper
        /// one, without rounding.
        /// </summary>
        private string _dErrorMessage => string.Format(LanguageProvider.GetError("PlateDError"), Plate.SuggestedPlate.D.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"), _provider.GetValidationData(DataValueType.Plate).MaxValue(UndoRedoViewModel.CurrentSystemUnit));

        private Length _d
        {
            get => Length.FromMeters(Plate.D);
            set => Plate.D = value.Meters;
        }

        public string D
        {
            get
            {
                // D is in error when it is NaN or below the suggested D; the upper limit comes
                // from the Plate validation data.
                CheckFieldInError(nameof(D), _d, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.D), DataValueType.Plate, _dErrorMessage);
                return _d.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            set
            {
                _d = SetProperty(value, _d, D, nameof(D), DataValueType.Plate, _d, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.D), _dErrorMessage);
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// Same limits as the D message, but both figures are rounded to whole numbers before
        /// formatting.
        /// </summary>
        private string _daErrorMessage
        {
            get
            {
                string min = Plate.SuggestedPlate.Da.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
                string max = _provider.GetValidationData(DataValueType.Plate).MaxValue(UndoRedoViewModel.CurrentSystemUnit);
                // The figures are parsed back from formatted text, so they must be readable by
                // Convert.ToDecimal.
                min = Math.Round(Convert.ToDecimal(min)).ToString();
                max = Math.Round(Convert.ToDecimal(max)).ToString();

                return string.Format(LanguageProvider.GetError("PlateDaError"), min, max);
            }
        }

        private Length _da
        {
            get => Length.FromMeters(Plate.Da);
            set => Plate.Da = value.Meters;
        }

        /// <summary>
        /// Da must not fall below the suggested Da; a change here also moves both Ta bounds.
        /// </summary>
        public string Da
        {
            get
            {
                CheckFieldInError(nameof(Da), _da, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Da), DataValueType.Plate, _daErrorMessage);

                return _da.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            set
            {
                _da = SetProperty(value, _da, Da, nameof(Da), DataValueType.Plate, _da, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Da), _daErrorMessage);
                // Da is raised again after the set so bindings re-read the stored, reformatted
                // value and its error state.
                RaisePropertyChanged(nameof(Da));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }



        /// <summary>
        /// States the suggested DPrime and the Plate validation maximum without rounding, like D.
        /// </summary>
        private string _dPrimeErrorMessage => string.Format(LanguageProvider.GetError("PlateDPrimeError"), Plate.SuggestedPlate.DPrime.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"), _provider.GetValidationData(DataValueType.Plate).MaxValue(UndoRedoViewModel.CurrentSystemUnit));

        private Length _dPrime
        {
            get => Length.FromMeters(Plate.DPrime);
            set => Plate.DPrime = value.Meters;
        }

        public string DPrime
        {
            get
            {
                CheckFieldInError(nameof(DPrime), _dPrime, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.DPrime), DataValueType.Plate, _dPrimeErrorMessage);
                return _dPrime.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            set
            {
                _dPrime = SetProperty(value, _dPrime, DPrime, nameof(DPrime), DataValueType.Plate, _dPrime, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.DPrime), _dPrimeErrorMessage);
                RaisePropertyChanged(nameof(DPrime));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }



        /// <summary>
        /// States the suggested E and the Plate validation maximum without rounding.
        /// </summary>
        private string _EErrorMessage => string.Format(LanguageProvider.GetError("PlateEError"), Plate.SuggestedPlate.E.ToStrMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"), _provider.GetValidationData(DataValueType.Plate).MaxValue(UndoRedoViewModel.CurrentSystemUnit));

        private Length _e
        {
            get => Length.FromMeters(Plate.E);
            set => Plate.E = value.Meters;
        }

        public string E
        {
            get
            {
                CheckFieldInError(nameof(E), _e, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.E), DataValueType.Plate, _EErrorMessage);
                return _e.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "F2");
            }

            set
            {
                _e = SetProperty(value, _e, E, nameof(E), DataValueType.Plate, _e, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.E), _EErrorMessage);
                RaisePropertyChanged(nameof(E));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        #endregion

        /// <summary>
        /// The nut view model receives the same undo root, so its edits join the plate's undo
        /// history.
        /// </summary>
        public override object UndoRootValue
        {
            get => base.UndoRootValue;

            set
            {
                base.UndoRootValue = value;
                Nut.UndoRootValue = value;
            }
        }

        /// <summary>
        /// Nothing is reset here; the plate dimensions live on the Plate model.
        /// </summary>
        public override void ResetValues()
        {
            //not needed
        }

        /// <summary>
        /// Re-points the nut view model at the plate's current nut in case the model replaced it.
        /// </summary>
        public override void SyncWithModel()
        {
            Nut.Nut = Plate.Nut;
        }

        /// <summary>
        /// Nut.Plate is assigned before the nut's own SetProperty context is set, so the nut sees
        /// this plate when its context is applied.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            Nut.Plate = Plate;
            Nut.SetProjectContext(project);
        }

        /// <summary>
        /// Rebuilds the grade list from the plate and makes sure a grade is selected when any
        /// exist. The private index is written directly, so no undo step or message results.
        /// </summary>
        public void Refresh()
        {
            // After Clear the private getter finds no match until the list is refilled, so the
            // emptiness check below must come first.
            SteelGrades.Clear();

            if (Plate.SteelGrades == null || Plate.SteelGrades.Count == 0)
            {
                // With no grades on the plate, the plate's grade is cleared.
                _steelGradesSelectedIndex = -1;
                return;
            }

            foreach (IPlateSteelGrade steelGrade in Plate.SteelGrades)
            {
                SteelGrades.Add(steelGrade);
            }

            // If the plate's grade name is not among the refreshed grades, the first grade is
            // chosen.
            if (_steelGradesSelectedIndex == -1 && SteelGrades.Count > 0)
            {
                _steelGradesSelectedIndex = 0;
            }
        }

        /// <summary>
        /// The nut view model was built with the same messenger, so it is disconnected too.
        /// </summary>
        public override void DisconnectFromMessenger()
        {
            base.DisconnectFromMessenger();
            Nut.DisconnectFromMessenger();
        }

        /// <summary>
        /// Refreshes grades and the nut, then raises every bound property. Each dimension getter
        /// runs its validation, so the view re-checks all fields against the current bounds when it
        /// reads them.
        /// </summary>
        public override void Update()
        {
            // The grade list is rebuilt before SteelGradesSelectedIndex is raised, so the index is
            // looked up in the new list.
            Refresh();

            RaisePropertyChanged(nameof(SteelGrades));
            RaisePropertyChanged(nameof(SteelGradesSelectedIndex));

            RaisePropertyChanged(nameof(Nut));
            Nut.Update();

            // These flags depend on the scenario and wall parameters, which can change without any
            // setter here.
            RaisePropertyChanged(nameof(IsAnchorCalculationMethodEc35));
            RaisePropertyChanged(nameof(ShowEurocodeAzProperties));
            RaisePropertyChanged(nameof(EccentricHasNoSwivel));

            RaisePropertyChanged(nameof(Fy));

            // Ba, Ha and Ta are raised together because their bounds depend on each other.
            RaisePropertyChanged(nameof(Ba));
            RaisePropertyChanged(nameof(Ha));
            RaisePropertyChanged(nameof(Ta));
            RaisePropertyChanged(nameof(D));
            RaisePropertyChanged(nameof(Da));
            RaisePropertyChanged(nameof(DPrime));
            RaisePropertyChanged(nameof(E));
        }
    }
}
