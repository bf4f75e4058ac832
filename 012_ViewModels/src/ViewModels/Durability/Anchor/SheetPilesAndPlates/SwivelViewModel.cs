/*
 * Presents one swivel of a sheet-pile anchor plate for editing: five dimensions (Bsp, Hsp, Tsp,
 * Dsp, Wsp), a steel grade picked from a list, and the yield strength Fy. Dimensions live on the
 * ISwivel model in meters and are shown as strings in millimeters or inches according to
 * CurrentSystemUnit. Each getter re-runs CheckFieldInError so the view's error state follows the
 * stored value, and each setter parses through SetProperty with the same rule. Lower bounds come
 * from the swivel of Plate.SuggestedPlate, so Plate must be set before any dimension is read.
 * Every accepted edit raises its property and sends OnAnchorDataChangedMessage to
 * IDurabilityViewModel recipients; Update rebuilds the grade list before raising everything.
 */
using System.Collections.ObjectModel;
using Business.Durability.Anchor;
using ViewModels.Messages.Durability;
using Business;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using ViewModels.Shared;
using Unity;
using UnitsNet;
using UnitsNet.Units;
using Providers.Calculation;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// this view belongs to the steel treatment for sheet piles, where there are also swivel(s) and plate(s)
    /// </summary>
    public class SwivelViewModel : HandleConversionViewModel<IDurabilityScenario>, ISwivelViewModel
    {
        private IWallAnchorParameters _wallParameters;
        private IWall _wall;
        private IAnchorage _anchorage;
        private IAnchorFixationContext _anchorContext;
        private bool _isAnchorWall;
        private IAnchorCalculationProvider _anchorProvider;
        /// <summary>
        /// Bound list of selectable grades; Refresh clears and refills this same instance rather
        /// than replacing it, so the view's binding keeps pointing at it.
        /// </summary>
        public ObservableCollection<IPlateSteelGrade> SteelGrades { get; set; } = new ObservableCollection<IPlateSteelGrade>();

        /// <summary>
        /// Registers for no messages and has no messenger; Swivel and Plate stay null, so the
        /// dimension properties cannot be read on an instance built this way.
        /// </summary>
        public SwivelViewModel() : base(null, RegisterToken.None) { }

        /// <summary>
        /// Unity picks this constructor, which registers with RegisterToken.All on the given
        /// messenger.
        /// </summary>
        [InjectionConstructor]
        public SwivelViewModel(IMessenger messenger, ISwivel swivel, IPlate plate, IWallAnchorParameters wallParameters, IWall wall, IAnchorage anchorage, IAnchorFixationContext anchorContext, IAnchorCalculationProvider anchorProvider, bool isAnchorWall)
            : base(messenger, RegisterToken.All)
        {
            Swivel = swivel;
            Plate = plate;
            _wallParameters = wallParameters;
            _wall = wall;
            _anchorage = anchorage;
            _anchorContext = anchorContext;
            _anchorProvider = anchorProvider;
            _isAnchorWall = isAnchorWall;
        }

        /// <summary>
        /// Read from the current scenario on every access, so it only reaches the view when Update
        /// raises it.
        /// </summary>
        public virtual bool IsAnchorCalculationMethodEc35 => _scenarioManager.CurrentScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35;

        public ISwivel Swivel { get; set; }
        public IPlate Plate { get; set; }

        /// <summary>
        /// Swivel.Fy is read as megapascals, and Fy formats it with N0 or N2 depending on
        /// CurrentSystemUnit.
        /// </summary>
        public Pressure _fy => Pressure.FromMegapascals(Swivel.Fy);
        public string Fy => _fy.FromMegaPascalOrKsi(CurrentSystemUnit, "N0", "N2");

        /// <summary>
        /// Maps the model's grade to a position in SteelGrades by Name, not by reference, so a
        /// rebuilt list still finds the stored grade; -1 stands for no grade or no list.
        /// </summary>
        private int _steelGradesSelectedIndex
        {
            get
            {
                if (SteelGrades == null || Swivel.SteelGrade == null)
                    return -1;
                return SteelGrades.FindIndex(x => x.Name == Swivel.SteelGrade.Name);
            }

            set
            {
                // Writing -1 clears the model's grade to null; any other value stores the list
                // entry at that position.
                Swivel.SteelGrade = SteelGrades != null && value != -1 ? SteelGrades[value] : null;
            }
        }

        public int SteelGradesSelectedIndex
        {
            get => _steelGradesSelectedIndex;
            set
            {
                // Re-selecting the same grade returns early, so no undo entry and no message are
                // produced.
                if (_steelGradesSelectedIndex == value)
                    return;

                // The old and new index are recorded with MonitoredUndo before the change is
                // applied, so undo can restore the earlier grade.
                DefaultChangeFactory.Current.OnChanging(this, nameof(SteelGradesSelectedIndex), SteelGradesSelectedIndex, value, "SteelGradesSelectedIndex Changed");
                _steelGradesSelectedIndex = value;
                RaisePropertyChanged(nameof(SteelGradesSelectedIndex));
                // Fy is raised as well because the displayed yield strength is re-read from the
                // swivel after a grade change.
                RaisePropertyChanged(nameof(Fy));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        public string SteelGradeName => Swivel?.SteelGrade?.Name;

        private string _bspErrorMessage => string.Format(LanguageProvider.GetError("SwivelBspError"), Plate.SuggestedPlate.Swivel.Bsp.ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"), _provider.GetValidationData(DataValueType.Plate).MaxValue(CurrentSystemUnit));

        private Length _bsp
        {
            get => Length.FromMeters(Swivel.Bsp);
            set
            {
                Swivel.Bsp = value.Meters;
            }
        }
        public string Bsp
        {
            get
            {
                // The field is in error when its value is NaN or smaller than the Bsp of the
                // suggested plate's swivel; the message cites that minimum and the validation
                // maximum for plates.
                CheckFieldInError("Bsp", _bsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Bsp), DataValueType.Plate, _bspErrorMessage);

                return _bsp.FromMillimetersOrInches(CurrentSystemUnit, "N0", "F2");
            }
            set
            {
                // A rejected entry keeps the old value (UnitsNet holds no NaN).
                _bsp = SetProperty(value, _bsp, Bsp, "Bsp", DataValueType.Plate, _bsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Bsp), _bspErrorMessage);
                RaisePropertyChanged(nameof(Bsp));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        private string _hspErrorMessage => string.Format(LanguageProvider.GetError("SwivelHspError"), Plate.SuggestedPlate.Swivel.Hsp.ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"), _provider.GetValidationData(DataValueType.Plate).MaxValue(CurrentSystemUnit));

        private Length _hsp
        {
            get => Length.FromMeters(Swivel.Hsp);
            set
            {
                Swivel.Hsp = value.Meters;
            }
        }
        public string Hsp
        {
            get
            {
                // Same rule as Bsp: for example, with a suggested Hsp of 0.050 m, a stored 0.045 m
                // is flagged and 0.060 m is not.
                CheckFieldInError("Hsp", _hsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Hsp), DataValueType.Plate, _hspErrorMessage);

                return _hsp.FromMillimetersOrInches(CurrentSystemUnit, "N0", "F2");
            }
            set
            {
                _hsp = SetProperty(value, _hsp, Hsp, "Hsp", DataValueType.Plate, _hsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Hsp), _hspErrorMessage);
                RaisePropertyChanged(nameof(Hsp));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        /// <summary>
        /// The upper bound quoted is the smaller of the PlateT validation maximum and the grade's
        /// MaxTa, divided by 1000 before it goes through the same formatter used for the
        /// meter-based lower bound.
        /// </summary>
        private string _tspErrorMessage => string.Format(LanguageProvider.GetError("SwivelTspError"), Plate.SuggestedPlate.Swivel.Tsp.ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"), (Utils.NoNaNMin(_provider.GetValidationData(DataValueType.PlateT).MaxValueDouble(CurrentSystemUnit), Plate.Swivel.SteelGrade.MaxTa) / 1000).ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"));

        private Length _tsp
        {
            get => Length.FromMeters(Swivel.Tsp);
            set
            {
                Swivel.Tsp = value.Meters;
            }
        }

        /// <summary>
        /// Returns true when the thickness is in error: NaN, thinner than the suggested swivel's
        /// Tsp, or rejected by the selected grade's IsTaOk for the value in meters.
        /// </summary>
        private bool CheckTsp(Length x)
        {
            if (x.IsNaN())
                return true;

            // Plate.Swivel.SteelGrade is dereferenced here, so a grade must be selected before Tsp
            // is validated.
            if (x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Tsp) || !Plate.Swivel.SteelGrade.IsTaOk(x.Meters))
                return true;

            return false;
        }

        public string Tsp
        {
            get
            {
                CheckFieldInError("Tsp", _tsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => CheckTsp(x), DataValueType.PlateT, _tspErrorMessage);

                return _tsp.FromMillimetersOrInches(CurrentSystemUnit, "N0", "F2");
            }
            set
            {
                _tsp = SetProperty(value, _tsp, Tsp, "Tsp", DataValueType.PlateT, _tsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => CheckTsp(x), _tspErrorMessage);
                RaisePropertyChanged(nameof(Tsp));
                // Fy is raised after a thickness change too, so the view re-reads the yield
                // strength together with the new thickness.
                RaisePropertyChanged(nameof(Fy));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        /// <summary>
        /// Returns true when the diameter is in error. It must be at least the suggested swivel's
        /// Dsp and strictly below the nut limit e taken from Dsg and E; for example, minimum 0.020
        /// m and e = 0.030 m accept 0.025 m but reject 0.018 m and 0.030 m.
        /// </summary>
        private bool CheckDsp(Length dsp)
        {
            if (dsp.IsNaN() || dsp < Length.FromMeters(Plate.SuggestedPlate.Swivel.Dsp))
                return true;

            double e = Utils.NoNaNMin(Plate.Nut.Dsg, Plate.Nut.E);
            // With no usable nut limit the value is always treated as in error.
            if (double.IsNaN(e))
                return true;

            return dsp >= Length.FromMeters(e);
        }

        private string _dspErrorMessage
        {
            get
            {
                // When both nut values are NaN the message quotes the plate validation maximum
                // instead of a nut limit.
                if (double.IsNaN(Plate.Nut.Dsg) && double.IsNaN(Plate.Nut.E))
                {
                    return string.Format(LanguageProvider.GetError("SwivelDspError"), Plate.SuggestedPlate.Swivel.Dsp.ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"),
                        _provider.GetValidationData(DataValueType.Plate).MaxValue(CurrentSystemUnit));
                }
                return string.Format(LanguageProvider.GetError("SwivelDspError"), Plate.SuggestedPlate.Swivel.Dsp.ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"),
                       Utils.NoNaNMin(Plate.Nut.Dsg, Plate.Nut.E).ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"));
            }
        }

        private Length _dsp
        {
            get => Length.FromMeters(Swivel.Dsp);
            set
            {
                Swivel.Dsp = value.Meters;
            }
        }
        public string Dsp
        {
            get
            {
                CheckFieldInError("Dsp", _dsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => CheckDsp(x), DataValueType.Plate, _dspErrorMessage);

                return _dsp.FromMillimetersOrInches(CurrentSystemUnit, "N0", "F2");
            }
            set
            {
                _dsp = SetProperty(value, _dsp, Dsp, "Dsp", DataValueType.Plate, _dsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => CheckDsp(x), _dspErrorMessage);
                RaisePropertyChanged(nameof(Dsp));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        private string _wspErrorMessage => string.Format(LanguageProvider.GetError("SwivelWspError"), Plate.SuggestedPlate.Swivel.Wsp.ToStrMillimetersOrInches(CurrentSystemUnit, "N2", "F2"), _provider.GetValidationData(DataValueType.Plate).MaxValue(CurrentSystemUnit));

        private Length _wsp
        {
            get => Length.FromMeters(Swivel.Wsp);
            set
            {
                Swivel.Wsp = value.Meters;
            }
        }
        public string Wsp
        {
            get
            {
                CheckFieldInError("Wsp", _wsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Wsp), DataValueType.Plate, _wspErrorMessage);

                return _wsp.FromMillimetersOrInches(CurrentSystemUnit, "N0", "F2");
            }
            set
            {
                _wsp = SetProperty(value, _wsp, Wsp, "Wsp", DataValueType.Plate, _wsp, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < Length.FromMeters(Plate.SuggestedPlate.Swivel.Wsp), _wspErrorMessage);
                RaisePropertyChanged(nameof(Wsp));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }
        /// <summary>
        /// Rebuilds SteelGrades from the model's grade list; an empty or missing list clears the
        /// model's grade through the -1 index.
        /// </summary>
        public void Refresh()
        {
            SteelGrades.Clear();
            if (Swivel.SteelGrades == null || Swivel.SteelGrades.Count == 0)
            {
                _steelGradesSelectedIndex = -1;
                return;
            }

            foreach (IPlateSteelGrade item in Swivel.SteelGrades)
                SteelGrades.Add(item);

            // If the model's grade is absent from the new list, the first grade is written
            // straight into the model, without an undo entry or a change message.
            if (_steelGradesSelectedIndex == -1 && SteelGrades.Count > 0)
                _steelGradesSelectedIndex = 0;
        }
        public override void ResetValues()
        {
        }

        public override void Update()
        {
            // Refresh runs first so the collection and selected index raised below already reflect
            // the rebuilt list.
            Refresh();
            RaisePropertyChanged(nameof(IsAnchorCalculationMethodEc35));
            RaisePropertyChanged(nameof(SteelGrades));
            RaisePropertyChanged(nameof(SteelGradesSelectedIndex));
            RaisePropertyChanged(nameof(Fy));
            // Raising each dimension makes the view re-read it, which also re-runs its validation
            // against the current suggested plate, grade and nut.
            RaisePropertyChanged(nameof(Bsp));
            RaisePropertyChanged(nameof(Hsp));
            RaisePropertyChanged(nameof(Tsp));
            RaisePropertyChanged(nameof(Dsp));
            RaisePropertyChanged(nameof(Wsp));
        }

        public override void SyncWithModel()
        {
        }
    }
}
