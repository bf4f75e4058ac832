/*
 * Exposes the wall's wave loads to the UI. The editable inputs are the active flag, sea-bed level,
 * period T, height H and angle Theta. Results D, L, Delta0, Alpha and P1 to P3 are read-only and
 * taken from a wave description the wall computes. Inputs are checked by a WaveLoadsValidatable
 * built in SetProjectContext, so that call must come before any input getter runs. Each edit
 * raises OnDataChangedMessage for IDraleliaViewModel recipients. The cached wave description is
 * only recomputed in ResetValues and Update.
 */
using System.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using CommonServiceLocator;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using Common.Extensions;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class WaveLoadsViewModel : HandleConversionViewModel<IDraleliaScenario>, IWaveLoadsViewModel
    {
        #region files

        /// <summary>
        /// Null until SetProjectContext creates it.
        /// </summary>
        private WaveLoadsValidatable _validatable;

        /// <summary>
        /// Cached result of _wall.GetWaveDescription(), shared by every read-only result property.
        /// </summary>
        private IWaveDescription _internalWaveDescription;

        #endregion

        public WaveLoadsViewModel()
        {
        }

        [InjectionConstructor]
        public WaveLoadsViewModel(IMessenger messenger) : base(messenger, RegisterToken.None)
        {
        }

        #region IWaveLoadsViewModel implementation

        /// <summary>
        /// The flag is stored on the wall's wave loads. The old and new values are recorded for
        /// undo before the change.
        /// </summary>
        public bool ActivateWaveLoads
        {
            get { return _wall.WaveLoads.IsActive; }
            set
            {
                if (_wall.WaveLoads.IsActive == value) return;

                DefaultChangeFactory.Current.OnChanging(this, "ActivateWaveLoads",
                    _wall.WaveLoads.IsActive, value, "ActivateWaveLoads Changed");
                _wall.WaveLoads.IsActive = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public UnitsNet.Length _zTop => UnitsNet.Length.FromMeters(_wall.Geometry.ZTopSheetPile);

        public string ZTop => _zTop.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");

        /// <summary>
        /// Water level on the front side, shown next to the sea-bed input.
        /// </summary>
        public UnitsNet.Length _zwFront => UnitsNet.Length.FromMeters(_wall.FrontSideProperties.HydraulicCondition.Zw);

        public string ZwFront => _zwFront.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
        /// <summary>
        /// Builds the sea-bed error around the front water level. A phreatic condition uses Zw.
        /// Otherwise the highest Z among the front pressures is used: pressures at 2.0 and 5.5 give
        /// 5.5. With no pressures the level stays NaN.
        /// </summary>
        protected string _zSeaBedError
        {
            get
            {
                var zw = double.NaN;
                if (_wall.FrontSideProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic) zw = _wall.FrontSideProperties.HydraulicCondition.Zw;
                else if (_wall.FrontSideProperties.HydraulicCondition.Pressures.Count > 0) zw = _wall.FrontSideProperties.HydraulicCondition.Pressures.Max(x => x.Z);

                return string.Format(LanguageProvider.GetError("WaveLoadsZSeaBedError"),
                    UnitsNet.Length.FromMeters(zw).FromMetersOrFeet(CurrentSystemUnit,
                        "N2", "F2"));
            }
        }

        private UnitsNet.Length _zSeaBed
        {
            get { return UnitsNet.Length.FromMeters(_wall.WaveLoads.ZSeaBed); }
            set { _wall.WaveLoads.ZSeaBed = value.Meters; }
        }

        public string ZSeaBed
        {
            get
            {
                CheckFieldInError("ZSeaBed", _validatable.CheckZSeaBed(_wall.WaveLoads.ZSeaBed),
                    DataValueType.Z, _zSeaBedError);
                return _zSeaBed.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // Validation takes the parsed level in meters, whatever unit was typed.
                _zSeaBed = SetPropertyNew(value, _zSeaBed, ZSeaBed, nameof(ZSeaBed),
                    DataValueType.Z, _zSeaBed, x => _validatable.CheckZSeaBed(x.Meters),
                    _zSeaBedError);

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(
                    new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Period stored in seconds on the wave loads.
        /// </summary>
        private UnitsNet.Duration _t
        {
            get { return UnitsNet.Duration.FromSeconds(_wall.WaveLoads.T); }
            set { _wall.WaveLoads.T = value.Seconds; }
        }

        public string T
        {
            get
            {
                CheckFieldInError("T", _validatable.CheckT(_wall.WaveLoads.T),
                    DataValueType.WaveLoadsT, LanguageProvider.GetError("WaveLoadsTError"));
                // The period is shown with no decimals.
                return _t.FromSeconds("N0");
            }
            set
            {
                // Validation takes the parsed period in seconds.
                _t = SetPropertyNew(value, _t, T, nameof(T),
                    DataValueType.WaveLoadsT, _t, x => _validatable.CheckT(x.Seconds),
                    LanguageProvider.GetError("WaveLoadsTError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(
                    new OnDataChangedMessage());
            }
        }

        private UnitsNet.Length _h
        {
            get { return UnitsNet.Length.FromMeters(_wall.WaveLoads.H); }
            set { _wall.WaveLoads.H = value.Meters; }
        }

        public string H
        {
            get
            {
                CheckFieldInError("H", _validatable.CheckH(_wall.WaveLoads.H),
                    DataValueType.WaveLoadsH, LanguageProvider.GetError("WaveLoadsHError"));
                return _h.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // The parsed height goes through CheckH in meters.
                _h = SetPropertyNew(value, _h, H, nameof(H),
                    DataValueType.WaveLoadsH, _h, x => _validatable.CheckH(x.Meters),
                    LanguageProvider.GetError("WaveLoadsHError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(
                    new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Theta is kept as a plain number and shown without unit conversion.
        /// </summary>
        public string Theta
        {
            get
            {
                CheckFieldInError("Theta", _validatable.CheckTheta(_wall.WaveLoads.Theta), DataValueType.WaveLoadsTheta,
                    LanguageProvider.GetError("WaveLoadsThetaError"));
                return _wall.WaveLoads.Theta.FromDouble();
            }
            set
            {
                _wall.WaveLoads.Theta = SetPropertyNew(value, _wall.WaveLoads.Theta, Theta, nameof(Theta),
                    DataValueType.WaveLoadsTheta, double.NaN, x => _validatable.CheckTheta(x),
                    LanguageProvider.GetError("WaveLoadsThetaError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(
                    new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// This and the following result properties read the cached description. Edits to T, H or
        /// Theta show here only after Update or ResetValues recomputes it.
        /// </summary>
        public string D => UnitsNet.Length.FromMeters(_waveDescription.D).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");

        public string L => UnitsNet.Length.FromMeters(_waveDescription.L).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");

        public string Delta0 =>
            UnitsNet.Length.FromMeters(_waveDescription.Delta0).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");

        public string Alpha => _waveDescription.Alpha.FromDouble();

        /// <summary>
        /// The pressures are converted to kN/m² or lbf/ft² to match the current unit system.
        /// </summary>
        public string P1 => _waveDescription.P1.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2");
        public string P2 => _waveDescription.P2.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2");
        public string P3 => _waveDescription.P3.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2");

        /// <summary>
        /// Computes the description on first read and reuses it afterwards.
        /// </summary>
        private IWaveDescription _waveDescription
        {
            get
            {
                if (_internalWaveDescription == null) _internalWaveDescription = _wall.GetWaveDescription();
                return _internalWaveDescription;
            }
        }

        #endregion

        #region conversionHandle implementation

        /// <summary>
        /// The validatable is built after the base call because it needs the wall, current scenario
        /// and provider that call sets up.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            _validatable = new WaveLoadsValidatable(_wall.WaveLoads, _scenarioManager.CurrentScenario, _wall, _provider);
        }

        /// <summary>
        /// Recomputes the cached description without raising any change notifications.
        /// </summary>
        public override void ResetValues()
        {
            _internalWaveDescription = _wall.GetWaveDescription();
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// The description is recomputed first, so the result properties notified below read values
        /// from the current inputs.
        /// </summary>
        public override void Update()
        {
            _internalWaveDescription = _wall.GetWaveDescription();
            RaisePropertyChanged(nameof(ActivateWaveLoads));
            RaisePropertyChanged(nameof(ZTop));
            RaisePropertyChanged(nameof(ZwFront));
            RaisePropertyChanged(nameof(ZSeaBed));
            RaisePropertyChanged(nameof(T));
            RaisePropertyChanged(nameof(H));
            RaisePropertyChanged(nameof(Theta));
            RaisePropertyChanged(nameof(D));
            RaisePropertyChanged(nameof(L));
            RaisePropertyChanged(nameof(Delta0));
            RaisePropertyChanged(nameof(Alpha));

            RaisePropertyChanged(nameof(P1));
            RaisePropertyChanged(nameof(P2));
            RaisePropertyChanged(nameof(P3));
        }

        #endregion
    }
}
