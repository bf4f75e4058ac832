/*
 * Presents one soil layer of a wall side for editing. Each editable value is shown as text in
 * metric or imperial units, checked by a SoilLayerValidatable, written back to the model, and
 * announced with an OnDataChangedMessage to IDraleliaViewModel recipients. Most discrete setters
 * also record an undo entry through MonitoredUndo. The layer owns six earth-pressure child view
 * models and passes SetProjectContext, ResetValues, SyncWithModel and Update on to all of them.
 * SetProjectContext must run before any validated getter or setter is used, because it creates the
 * validator those members call.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using UnitsNet;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class SoilLayerViewModel : HandleConversionViewModel<IDraleliaScenario>, ISoilLayerViewModel
    {
        /// <summary>
        /// Side of the wall this layer belongs to; it is passed to the validator and to every child
        /// view model.
        /// </summary>
        private SideType _side;
        /// <summary>
        /// Parent soil; supplies the ground-level type for IsHorizontal and the sibling layers that
        /// the validator receives.
        /// </summary>
        private ISoil _soil;
        /// <summary>
        /// Null until SetProjectContext runs; every validated property and both H-ref error
        /// messages read it.
        /// </summary>
        private SoilLayerValidatable _validatable;
        /// <summary>
        /// List order fixes the combo-box index mapping used by BehaviorTypeSelectedIndex: 0 is
        /// NonOperational, 1 Undrained, 2 Drained.
        /// </summary>
        public List<SeismicBehaviorType> BehaviorTypes { get; } = new List<SeismicBehaviorType>
        {
            SeismicBehaviorType.NonOperational,
            SeismicBehaviorType.Undrained,
            SeismicBehaviorType.Drained,
        };

        /// <summary>
        /// Parameterless constructor with no messenger and no message registration; it leaves
        /// Model, the side, the soil and the six child view models unset.
        /// </summary>
        public SoilLayerViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Builds one child per earth-pressure case. The two boolean arguments mark the case:
        /// false/false is static active, false/true seismic active, true/false static passive,
        /// true/true seismic passive. The design variants reuse the flags and checks of their
        /// static counterpart.
        /// </summary>
        [InjectionConstructor]
        public SoilLayerViewModel(IMessenger messenger, ISoilLayer soiLayer, ISoil soil, SideType side)
            : base(messenger, RegisterToken.All)
        {
            Model = soiLayer;
            _side = side;
            _soil = soil;
            // Both static-active children pass the same check twice; every other child passes a
            // second check that always returns false. The lambdas read the current scenario each
            // time they run, not when the constructor runs.
            StaticActive = new EarthPressureParametersViewModel(
                messenger,
                Model.StaticActive,
                soiLayer,
                side,
                false,
                false,
                () => SoilLayer.CheckStaticActive(_scenarioManager.CurrentScenario, side),
                () => SoilLayer.CheckStaticActive(_scenarioManager.CurrentScenario, side));
            StaticActiveDesign = new EarthPressureParametersViewModel(
                messenger,
                Model.StaticActiveDesign,
                soiLayer,
                side,
                false,
                false,
                () => SoilLayer.CheckStaticActive(_scenarioManager.CurrentScenario, side),
                () => SoilLayer.CheckStaticActive(_scenarioManager.CurrentScenario, side));
            // The seismic checks also take the scenario's SeismicCalculation, read at call time,
            // so changing the calculation changes the result without rebuilding the child.
            SeismicActive = new EarthPressureParametersViewModel(
                messenger,
                Model.SeismicActive,
                soiLayer,
                side,
                false,
                true,
                () => SoilLayer.CheckSeismicActive(_scenarioManager.CurrentScenario, side, _scenarioManager.CurrentScenario.SeismicCalculation),
                () => false);
            StaticPassive = new EarthPressureParametersViewModel(
                messenger,
                Model.StaticPassive,
                soiLayer,
                side,
                true,
                false,
                () => SoilLayer.CheckStaticPassive(),
                () => false);
            StaticPassiveDesign = new EarthPressureParametersViewModel(
                messenger,
                Model.StaticPassiveDesign,
                soiLayer,
                side,
                true,
                false,
                () => SoilLayer.CheckStaticPassive(),
                () => false);
            SeismicPassive = new EarthPressureParametersViewModel(
                messenger,
                Model.SeismicPassive,
                soiLayer,
                side,
                true,
                true,
                () => SoilLayer.CheckSeismicPassive(_scenarioManager.CurrentScenario.SeismicCalculation),
                () => false);
        }

        public IEarthPressureParametersViewModel StaticActive { get; set; }

        public IEarthPressureParametersViewModel StaticActiveDesign { get; set; }

        public IEarthPressureParametersViewModel SeismicActive { get; set; }

        public IEarthPressureParametersViewModel StaticPassive { get; set; }

        public IEarthPressureParametersViewModel StaticPassiveDesign { get; set; }

        public IEarthPressureParametersViewModel SeismicPassive { get; set; }

        public ISoilLayer Model { get; }

        /// <summary>
        /// Characteristics can only be edited while the wall's layer mode is SoiLayerType.LayerBehindGuideSpace;
        /// Update re-raises this because the mode lives on the wall, not the layer.
        /// </summary>
        public virtual bool AreCharacteristicsEditable => _wall.SoilLayer == SoiLayerType.LayerBehindGuideSpace;

        public bool IsHorizontal => _soil.GroundLevel.Type == NGLType.Horizontal;

        /// <summary>
        /// Unlike the other setters, this one records no undo entry and sends no data-changed
        /// message; it only raises PropertyChanged for Number.
        /// </summary>
        public int Number
        {
            get => Model.Number;
            set
            {
                if (value == Model.Number)
                {
                    return;
                }

                Model.Number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }

        public Color Color
        {
            get => Model.Color;
            set
            {
                if (Model.Color == value)
                {
                    return;
                }

                // The undo entry is recorded with the old colour before the model changes. The
                // setter raises no PropertyChanged itself; Update re-raises Color.
                DefaultChangeFactory.Current.OnChanging(this, "Color", Model.Color, value, "Color Changed");
                Model.Color = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string Name
        {
            get => Model.Name;
            set
            {
                if (Model.Name == value)
                {
                    return;
                }

                DefaultChangeFactory.Current.OnChanging(this, "Name", Model.Name, value, "Name Changed");

                Model.Name = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Wraps the model's top level, which is stored as a plain double in metres, in a Length so
        /// it can be shown in metres or feet.
        /// </summary>
        public Length _zTop
        {
            get => Length.FromMeters(Model.ZTop);
            set => Model.ZTop = value.Meters;
        }

        public string ZTop
        {
            get
            {
                // Each read refreshes the field's error state from the value the model holds now,
                // so an Update that re-raises ZTop also re-validates it.
                CheckFieldInError(
                    nameof(ZTop),
                    _validatable.CheckZTop(Model.ZTop),
                    DataValueType.Z);
                return _zTop.FromMetersOrFeet(CurrentSystemUnit);
            }
            set
            {
                // A rejected entry keeps the level as it was; checkMethod receives the parsed
                // length and validates it in metres, matching the model's unit.
                _zTop = SetPropertyNew(
                    valueFrom: value,
                    valueTo: _zTop,
                    previewValue: ZTop,
                    valueName: nameof(ZTop),
                    valueType: DataValueType.Z,
                    nullValue: _zTop,
                    isValid: x => _validatable.CheckZTop(x.Meters));
                // The message is sent after every assignment, even when the value was unchanged or
                // rejected.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string Gamma
        {
            get
            {
                CheckFieldInError(
                    nameof(Gamma),
                    _validatable.CheckGamma(Model.Gamma),
                    DataValueType.SoilGamma,
                    LanguageProvider.GetError("SoilGammaError"));
                return Model.Gamma.FromKiloNewtonM3OrLbfFt3(CurrentSystemUnit);
            }
            set
            {
                // Unlike ZTop and the H-ref setters, which pass the current length as nullValue,
                // the unit-weight and strength setters pass NaN. The check receives the parsed
                // double.
                Model.Gamma = SetPropertyNew(
                    valueFrom: value,
                    valueTo: Model.Gamma,
                    previewValue: Gamma,
                    valueName: nameof(Gamma),
                    valueType: DataValueType.SoilGamma,
                    nullValue: double.NaN,
                    isValid: x => _validatable.CheckGamma(x),
                    errorMessage: LanguageProvider.GetError("SoilGammaError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string GammaD
        {
            get
            {
                CheckFieldInError(
                    nameof(GammaD),
                    _validatable.CheckGammaD(Model.GammaDry),
                    DataValueType.SoilGammaD,
                    LanguageProvider.GetError("SoilGammaDError"));
                return Model.GammaDry.FromKiloNewtonM3OrLbfFt3(CurrentSystemUnit);
            }
            set
            {
                Model.GammaDry = SetPropertyNew(
                    valueFrom: value,
                    valueTo: Model.GammaDry,
                    previewValue: GammaD,
                    valueName: nameof(GammaD),
                    valueType: DataValueType.SoilGammaD,
                    nullValue: double.NaN,
                    isValid: x => _validatable.CheckGammaD(x),
                    errorMessage: LanguageProvider.GetError("SoilGammaDError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string GammaPrime
        {
            get
            {
                CheckFieldInError(
                    nameof(GammaPrime),
                    _validatable.CheckGammaPrime(Model.GammaPrime),
                    DataValueType.SoilGammaPrime,
                    LanguageProvider.GetError("SoilGammaPrimeError"));
                return Model.GammaPrime.FromKiloNewtonM3OrLbfFt3(CurrentSystemUnit);
            }
            set
            {
                Model.GammaPrime = SetPropertyNew(
                    valueFrom: value,
                    valueTo: Model.GammaPrime,
                    previewValue: GammaPrime,
                    valueName: nameof(GammaPrime),
                    valueType: DataValueType.SoilGammaPrime,
                    nullValue: double.NaN,
                    isValid: x => _validatable.CheckGammaPrime(x),
                    errorMessage: LanguageProvider.GetError("SoilGammaPrimeError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The theta values are read-only on this view model; they come straight from the model and
        /// are formatted with FromDouble's default format.
        /// </summary>
        private double _thetaLeftUp => Model.ThetaLeftUp;

        public string ThetaLeftUp => _thetaLeftUp.FromDouble();

        private double _thetaLeftDown => Model.ThetaLeftDown;

        public string ThetaLeftDown => _thetaLeftDown.FromDouble();

        private double _thetaRightUp => Model.ThetaRightUp;

        public string ThetaRightUp => _thetaRightUp.FromDouble();

        private double _thetaRightDown => Model.ThetaRightDown;

        public string ThetaRightDown => _thetaRightDown.FromDouble();

        public double _thetaMax => Model.ThetaMax;

        public string ThetaMax => _thetaMax.FromDouble();

        /// <summary>
        /// The design friction angle is read-only here, while PhiK is editable; both are shown with
        /// two decimals ("N2").
        /// </summary>
        public double _phiD => Model.PhiD;

        public string PhiD => _phiD.FromDouble(format: "N2");

        /// <summary>
        /// Pass-through to Model.PhiK. Angles are not unit-converted, unlike the lengths and unit
        /// weights.
        /// </summary>
        public double _phiK
        {
            get => Model.PhiK;
            set => Model.PhiK = value;
        }

        public string PhiK
        {
            get
            {
                // Validates the friction angle that is stored now and attaches the localized
                // SoilPhiError message when the check fails.
                CheckFieldInError(nameof(PhiK),
                    _validatable.CheckPhiK(_phiK),
                    DataValueType.SoilPhi,
                    LanguageProvider.GetError("SoilPhiError"));
                return _phiK.FromDouble(format: "N2");
            }
            set
            {
                _phiK = SetPropertyNew(
                    valueFrom: value,
                    valueTo: _phiK,
                    previewValue: PhiK,
                    valueName: nameof(PhiK),
                    valueType: DataValueType.SoilPhi,
                    nullValue: double.NaN,
                    isValid: x => _validatable.CheckPhiK(x),
                    errorMessage: LanguageProvider.GetError("SoilPhiError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string CK
        {
            get
            {
                CheckFieldInError(
                    nameof(CK),
                    _validatable.CheckC(Model.CK),
                    DataValueType.SoilC,
                    LanguageProvider.GetError("SoilCError"));
                return Model.CK.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit);
            }
            set
            {
                Model.CK = SetPropertyNew(
                    valueFrom: value,
                    valueTo: Model.CK,
                    previewValue: CK,
                    valueName: nameof(CK),
                    valueType: DataValueType.SoilC,
                    nullValue: double.NaN,
                    isValid: x => _validatable.CheckC(x),
                    errorMessage: LanguageProvider.GetError("SoilCError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The design cohesion is shown but never validated or set here; only the characteristic CK
        /// is editable.
        /// </summary>
        public string CD => Model.CD.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit);

        /// <summary>
        /// Follows the same pattern as Color: return on no change, record an undo entry with the
        /// old value, write, then broadcast.
        /// </summary>
        public bool Drained
        {
            get => Model.Drained;
            set
            {
                if (Model.Drained == value)
                {
                    return;
                }

                DefaultChangeFactory.Current.OnChanging(this, "Drained", Model.Drained, value, "Drained Changed");
                Model.Drained = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Fills the localized HRefTopError with the validator's HNextSoil, converted to the
        /// current unit. When HNextSoil is NaN, no level is filled in. It depends on _validatable,
        /// so it needs SetProjectContext first.
        /// </summary>
        private string _hrefTopError =>
            string.Format(LanguageProvider.GetError("HRefTopError"), double.IsNaN(_validatable.HNextSoil) ? "" : Length.FromMeters(_validatable.HNextSoil).FromMetersOrFeet(CurrentSystemUnit));

        /// <summary>
        /// Wraps the model's HRefTop, which is held in metres, as a Length for unit conversion; the
        /// setter stores the value back as metres.
        /// </summary>
        private Length _hRefTop
        {
            get => Length.FromMeters(Model.HRefTop);
            set => Model.HRefTop = value.Meters;
        }

        public string HRefTop
        {
            get
            {
                CheckFieldInError(
                    nameof(HRefTop),
                    _validatable.CheckHRefTop(Model.HRefTop),
                    DataValueType.SoilHRefTop,
                    _hrefTopError);
                return _hRefTop.FromMetersOrFeet(CurrentSystemUnit);
            }
            set
            {
                // Gets the same error text on rejection that the getter shows, so the message
                // stays the same whether the error comes from editing or from a later refresh.
                _hRefTop = SetPropertyNew(
                    valueFrom: value,
                    valueTo: _hRefTop,
                    previewValue: HRefTop,
                    valueName: nameof(HRefTop),
                    valueType: DataValueType.SoilHRefTop,
                    nullValue: _hRefTop,
                    isValid: x => _validatable.CheckHRefTop(x.Meters),
                    errorMessage: _hrefTopError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The bottom-level error quotes the layer's own HRefTop in the current unit. For example,
        /// with HRefTop at 2.5 m the message carries that level, shown in metres or feet.
        /// </summary>
        private string _hrefBottomError =>
            string.Format(LanguageProvider.GetError("HRefBottomError"),
                Length.FromMeters(Model.HRefTop).FromMetersOrFeet(CurrentSystemUnit));

        private Length _hRefBottom
        {
            get => Length.FromMeters(Model.HRefBottom);
            set => Model.HRefBottom = value.Meters;
        }

        public string HRefBottom
        {
            get
            {
                // Validated with CheckHBottom against the model's stored bottom level; the setter
                // runs the same check on the parsed length converted to metres.
                CheckFieldInError(
                    nameof(HRefBottom),
                    _validatable.CheckHBottom(Model.HRefBottom),
                    DataValueType.SoilHRefBottom,
                    _hrefBottomError);
                return _hRefBottom.FromMetersOrFeet(CurrentSystemUnit);
            }
            set
            {
                _hRefBottom = SetPropertyNew(
                    valueFrom: value,
                    valueTo: _hRefBottom,
                    previewValue: HRefBottom,
                    valueName: nameof(HRefBottom),
                    valueType: DataValueType.SoilHRefBottom,
                    nullValue: _hRefBottom,
                    isValid: x => _validatable.CheckHBottom(x.Meters),
                    errorMessage: _hrefBottomError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// BehaviorName and BehaviorTypeName build the same resource key from the enum name; for
        /// example, Drained becomes "SeismicBehaviorType_Drained".
        /// </summary>
        public string BehaviorName => LanguageProvider.Get("SeismicBehaviorType_" + BehaviorType);

        public SeismicBehaviorType BehaviorType => Model.SeismicBehaviour;

        public string BehaviorTypeName => LanguageProvider.Get("SeismicBehaviorType_" + Model.SeismicBehaviour);

        /// <summary>
        /// True only for NonOperational; the other two behaviours give false.
        /// </summary>
        public bool IsOpen => Model.SeismicBehaviour == SeismicBehaviorType.NonOperational;

        /// <summary>
        /// The getter maps the model's behaviour to its position in BehaviorTypes and falls back to
        /// 0 (NonOperational) when the behaviour is not in the list. The setter requires an index
        /// from 0 to 2, otherwise the List indexer throws.
        /// </summary>
        private int _behaviorTypeSelectedIndex
        {
            get
            {
                var index = BehaviorTypes.FindIndex(x => x == Model.SeismicBehaviour);
                if (index != -1)
                {
                    return index;
                }

                return 0;
            }

            set
            {
                Model.SeismicBehaviour = BehaviorTypes[value];
            }
        }

        public int BehaviorTypeSelectedIndex
        {
            get => _behaviorTypeSelectedIndex;
            set
            {
                // -1 is the value a WPF selector reports when nothing is selected, so it is
                // ignored along with an unchanged index and never reaches the list indexer.
                if (value == BehaviorTypeSelectedIndex || value == -1)
                {
                    return;
                }

                // The undo entry stores the old and new index, not the enum values, so undoing
                // goes back through this same index mapping.
                DefaultChangeFactory.Current.OnChanging(this, "BehaviorTypeSelectedIndex", _behaviorTypeSelectedIndex, value, "BehaviorTypeSelectedIndex Changed");
                _behaviorTypeSelectedIndex = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Order matters. The base call comes first so that _scenarioManager reflects the new
        /// project. The validator is then built from that scenario, the current wall, this side and
        /// the sibling layers. Finally the six children receive the same project.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // The validator is rebuilt whenever the project context changes, so it always reads
            // the current scenario and wall rather than those of a previous project.
            _validatable = new SoilLayerValidatable(Model, _scenarioManager.CurrentScenario, _wall, _provider, _side, _soil.SoilLayers, false);
            StaticActive.SetProjectContext(project);
            StaticActiveDesign.SetProjectContext(project);
            SeismicActive.SetProjectContext(project);
            StaticPassive.SetProjectContext(project);
            StaticPassiveDesign.SetProjectContext(project);
            SeismicPassive.SetProjectContext(project);
        }

        /// <summary>
        /// Only the six child view models are reset; the layer's own fields are left as they are.
        /// </summary>
        public override void ResetValues()
        {
            StaticActive.ResetValues();
            StaticActiveDesign.ResetValues();
            SeismicActive.ResetValues();
            StaticPassive.ResetValues();
            StaticPassiveDesign.ResetValues();
            SeismicPassive.ResetValues();
        }

        /// <summary>
        /// Passes the sync on to the children only; the layer's own properties read the model
        /// directly and need no syncing.
        /// </summary>
        public override void SyncWithModel()
        {
            StaticActive.SyncWithModel();
            StaticActiveDesign.SyncWithModel();
            SeismicActive.SyncWithModel();
            StaticPassive.SyncWithModel();
            StaticPassiveDesign.SyncWithModel();
            SeismicPassive.SyncWithModel();
        }

        /// <summary>
        /// The children are refreshed first, then this layer's notifications are raised. Because
        /// the validated getters call CheckFieldInError, re-raising them also refreshes each
        /// field's error state.
        /// </summary>
        public override void Update()
        {
            StaticActive.Update();
            StaticActiveDesign.Update();
            SeismicActive.Update();
            StaticPassive.Update();
            StaticPassiveDesign.Update();
            SeismicPassive.Update();

            RaisePropertyChanged(nameof(Name));
            RaisePropertyChanged(nameof(Color));
            // Re-raised here because the layer mode it depends on belongs to the wall and can
            // change without this layer being touched.
            RaisePropertyChanged(nameof(AreCharacteristicsEditable));
            RaisePropertyChanged(nameof(IsHorizontal));
            RaisePropertyChanged(nameof(ZTop));
            RaisePropertyChanged(nameof(HRefTop));
            RaisePropertyChanged(nameof(IsOpen));
            RaisePropertyChanged(nameof(HRefBottom));
            RaisePropertyChanged(nameof(PhiK));
            RaisePropertyChanged(nameof(PhiD));
            RaisePropertyChanged(nameof(Gamma));
            RaisePropertyChanged(nameof(GammaD));
            RaisePropertyChanged(nameof(GammaPrime));
            RaisePropertyChanged(nameof(CK));
            RaisePropertyChanged(nameof(CD));
            // Raising the index makes the bound selector re-read it through the getter, which
            // gives the fallback index 0 if the model holds a behaviour that is not in the list.
            RaisePropertyChanged(nameof(BehaviorTypeSelectedIndex));
            RaisePropertyChanged(nameof(BehaviorType));
            RaisePropertyChanged(nameof(Drained));
            RaisePropertyChanged(nameof(ThetaLeftUp));
            RaisePropertyChanged(nameof(ThetaLeftDown));
            RaisePropertyChanged(nameof(ThetaRightUp));
            RaisePropertyChanged(nameof(ThetaRightDown));
            RaisePropertyChanged(nameof(ThetaMax));
        }
    }
}
