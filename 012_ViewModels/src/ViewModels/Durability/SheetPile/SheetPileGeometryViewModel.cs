/*
 * Edits the wall geometry: the top level, the ZWFront and ZWBack levels, the length L and the two
 * buckling flags. Each value is stored in _wall.Geometry as metres and shown as a string in metres
 * or feet for the current unit system. String getters rerun their checks on every read, so raising
 * a change notice is what refreshes an error. The levels must lie at or below the top and differ
 * by no more than the WaterPressure limit, and L is required only when buckling applies. Setters
 * send OnDataChangedMessage and raise every dependent property. The buckling length wizard gets
 * the same project and is reset, synced and updated together with this view model.
 */
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using System;
using System.Windows;
using System.Windows.Input;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    public class SheetPileGeometryViewModel : HandleConversionViewModel<IDurabilityScenario>, ISheetPileGeometryViewModel
    {
        #region Fields
        /// <summary>
        /// This stays null with the parameterless constructor, yet ResetValues, SyncWithModel,
        /// SetProjectContext and Update all call into it.
        /// </summary>
        private IBucklingLengthWizardViewModel _bucklingLengthWizard;
        private ICommand _showBucklingLengthWizardCommand;
        #endregion

        #region Constructor
        public SheetPileGeometryViewModel() : base(null, RegisterToken.None)
        {
        }

        [InjectionConstructor]
        public SheetPileGeometryViewModel(IMessenger messenger, IBucklingLengthWizardViewModel bucklingLengthWizard) : base(messenger, RegisterToken.All)
        {
            _bucklingLengthWizard = bucklingLengthWizard;
        }
        #endregion

        #region Command
        public ICommand ShowBucklingLengthWizardCommand
        {
            // Created once, on first read. The command parameter is the owner window handed on to
            // the dialog.
            get { return _showBucklingLengthWizardCommand ?? (_showBucklingLengthWizardCommand = new RelayCommand<Window>(x => ShowBucklingLength(x), false)); }
        }
        #endregion

        #region Getters and Setters

        public bool BucklingButtonsEnabled
        {
            // Uses the same test as IsNedNull, so the buttons enable once some load carries an
            // NEd.
            get { return IsNedNull; }
        }

        public bool IsBucklingVisible
        {
            // All three conditions must hold, so with no qualifying load the buckling inputs stay
            // hidden even when both flags are set.
            get { return IsNedNull && CheckBuckling && IsBucklingCommon; }
        }

        public bool IsMethodEC35
        {
            get { return _scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.EC3; }
        }

        public bool IsNedNull
        {
            get
            {
                // Returns true when some load has an NEd that is neither 0 nor NaN. It returns
                // false for an empty load list, and the loop stops at the first match.
                var returnValue = false;
                foreach (var load in _wall.Loads)
                {
                    if (load.NEd != 0 && !double.IsNaN(load.NEd))
                    {
                        returnValue = true;
                        break;
                    }
                }
                return returnValue;
            }
        }

        #region ZWFront
        public Length ZWFront_internal
        {
            get { return Length.FromMeters(_wall.Geometry.ZWFront); }
            set { _wall.Geometry.ZWFront = value.Meters; }
        }

        public string ZWFront
        {
            get
            {
                // With no provider the message stays empty. With one, it joins ZWFrontError and
                // the WaterPressure limits in the current unit system.
                var errorMessage  = string.Empty;
                if (_provider != null)
                {
                    errorMessage = LanguageProvider.GetError("ZWFrontError") + Environment.NewLine +
                    string.Format(LanguageProvider.GetError("WaterPressureError"), _provider.GetValidationData(DataValueType.WaterPressure).MinValue(UndoRedoViewModel.CurrentSystemUnit),
                                  _provider.GetValidationData(DataValueType.WaterPressure).MaxValue(UndoRedoViewModel.CurrentSystemUnit));
                }
                // This level is checked against ZWBack, so a change to either level can put it in
                // error.
                CheckFieldInError("ZWFront", ZWFront_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => CheckZW(x, ZWBack_internal), DataValueType.ZW, errorMessage);
                return ZWFront_internal.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }

            set
            {
                var errorMessage = string.Empty;
                if (_provider != null)
                {
                    errorMessage = LanguageProvider.GetError("ZWFrontError") + Environment.NewLine +
                    string.Format(LanguageProvider.GetError("WaterPressureError"), _provider.GetValidationData(DataValueType.WaterPressure).MinValue(UndoRedoViewModel.CurrentSystemUnit),
                                  _provider.GetValidationData(DataValueType.WaterPressure).MaxValue(UndoRedoViewModel.CurrentSystemUnit));
                }
                // The check is the same as in the getter. An entry in error keeps the level as it
                // was (UnitsNet holds no NaN).
                ZWFront_internal = SetProperty(value, ZWFront_internal, ZWFront, "ZWFront", DataValueType.ZW, ZWFront_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                               x => CheckZW(x, ZWBack_internal), errorMessage);

                RaisePropertyChanged("ZWFront");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        private bool CheckZW(Length zw1, Length zw2)
        {
            // True means in error. For example, with the top at 10 m, a level of 12 m fails
            // CheckZTop. A level of 5 m passes while the other level is NaN, because the pressure
            // test needs both.
            return (!CheckZTop(zw1)) || ((!zw2.IsNaN()) && (!CheckWaterPressure(zw1, zw2)));
        }
        #endregion

        #region ZWBack
        public Length ZWBack_internal
        {
            get { return Length.FromMeters(_wall.Geometry.ZWBack); }
            set { _wall.Geometry.ZWBack = value.Meters; }
        }

        public string ZWBack
        {
            get
            {
                var errorMessage = string.Empty;
                if (_provider != null)
                {
                    errorMessage = LanguageProvider.GetError("ZWBackError") + Environment.NewLine +
                    string.Format(LanguageProvider.GetError("WaterPressureError"), _provider.GetValidationData(DataValueType.WaterPressure).MinValue(UndoRedoViewModel.CurrentSystemUnit),
                                  _provider.GetValidationData(DataValueType.WaterPressure).MaxValue(UndoRedoViewModel.CurrentSystemUnit));
                }
                // This mirrors ZWFront with the roles swapped and is checked against ZWFront.
                CheckFieldInError("ZWBack", ZWBack_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => CheckZW(x, ZWFront_internal), DataValueType.ZW, errorMessage);
                return ZWBack_internal.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }
            set
            {
                var errorMessage = string.Empty;
                if (_provider != null)
                {
                    errorMessage = LanguageProvider.GetError("ZWBackError") + Environment.NewLine +
                    string.Format(LanguageProvider.GetError("WaterPressureError"), _provider.GetValidationData(DataValueType.WaterPressure).MinValue(UndoRedoViewModel.CurrentSystemUnit),
                                  _provider.GetValidationData(DataValueType.WaterPressure).MaxValue(UndoRedoViewModel.CurrentSystemUnit));
                }
                ZWBack_internal = SetProperty(value, ZWBack_internal, ZWBack, "ZWBack", DataValueType.ZW, ZWBack_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                              x => CheckZW(x, ZWFront_internal), errorMessage);

                RaisePropertyChanged("ZWBack");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion

        #region L
        public bool WarningBucklingLength
        {
            // The comparison is in metres whatever the unit system, so an L of 25 m warns only
            // while the buckling inputs are visible.
            get { return L_internal.Meters > 20 && IsBucklingVisible; }
        }

        public Length L_internal
        {
            get { return Length.FromMeters(_wall.Geometry.L); }
            set { _wall.Geometry.L = value.Meters; }
        }

        /// <summary>
        /// Returns true when the buckling length is in error. A length counts as missing when it is
        /// NaN or within 0.1 mm of zero. Missing is only an error when buckling is common, checked
        /// and needed by the scenario, and never under CalculationMethod.ASD.
        /// </summary>
        private bool CheckBucklingLength(Length buckling)
        {
            if (_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD)
            {
                return false;
            }
            if (buckling.Equals(Length.Zero, Length.FromMillimeters(0.1)) || buckling.IsNaN())
            {
                if (_wall.Geometry.IsBucklingCommon && _wall.Geometry.CheckBuckling && _scenarioManager.CurrentScenario.BucklingNeeded(_wall))
                {
                    return true;
                }
            }
            return false;
        }

        public string L
        {
            get
            {
                // This repeats the missing-and-required test so that, when the test does not
                // apply, the stored L error is dropped directly.
                if (L_internal.Equals(Length.Zero, Length.FromMillimeters(0.1)) || L_internal.IsNaN())
                {
                    if (_wall.Geometry.IsBucklingCommon && _wall.Geometry.CheckBuckling && _scenarioManager.CurrentScenario.BucklingNeeded(_wall))
                    {
                        CheckFieldInError("L", L_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => CheckBucklingLength(x), DataValueType.BucklingLength, LanguageProvider.GetError("BucklingLengthError"));
                    }
                    else
                    {
                        // Clears a stale error, for example when L is read again after
                        // CheckBuckling is turned off while L is still 0.
                        _errors.Remove("L");
                    }
                }
                else
                {
                    _errors.Remove("L");
                }
                return L_internal.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "N1");
            }

            set
            {
                // As with the levels, the current L is passed as the kept value.
                L_internal = SetProperty(value, L_internal, L, "L", DataValueType.BucklingLength, L_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                                         x => CheckBucklingLength(x), LanguageProvider.GetError("BucklingLengthError"));
                RaisePropertyChanged("L");
                // The warning reads L, so it must be raised as well.
                RaisePropertyChanged("WarningBucklingLength");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        private void CheckFieldZW()
        {
            // Flags a level above a set top, using only the short messages. For example, with the
            // top at 5 m, a ZWBack of 6 m is in error.
            CheckFieldInError("ZWBack", ZWBack_internal, x => !ZTopSheetPile_internal.IsNaN() && ZTopSheetPile_internal < x, LanguageProvider.GetError("ZWBackError"));
            CheckFieldInError("ZWFront", ZWFront_internal, x => !ZTopSheetPile_internal.IsNaN() && ZTopSheetPile_internal < x, LanguageProvider.GetError("ZWFrontError"));
        }
        #endregion

        #region ZTopSheetPile
        public Length ZTopSheetPile_internal
        {
            get { return Length.FromMeters(_wall.Geometry.ZTopSheetPile); }
            set { _wall.Geometry.ZTopSheetPile = value.Meters; }
        }

        public string ZTopSheetPile
        {
            get
            {
                // The top is in error only when it is NaN, so any number is accepted.
                CheckFieldInError("ZTopSheetPile", ZTopSheetPile_internal, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.ZTop);
                // Rechecks both levels against the current top on every read of the top.
                CheckFieldZW();
                return ZTopSheetPile_internal.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
            }

            set
            {
                ZTopSheetPile_internal = SetProperty(value, ZTopSheetPile_internal, ZTopSheetPile, "ZTopSheetPile", DataValueType.ZTop, ZTopSheetPile_internal,
                                                     x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN());

                RaisePropertyChanged("ZTopSheetPile");
                // Both level checks compare against the top, so their getters must rerun.
                RaisePropertyChanged("ZWFront");
                RaisePropertyChanged("ZWBack");

                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }
        #endregion

        #region CheckBuckling
        public bool CheckBuckling
        {
            get { return _wall.Geometry.CheckBuckling; }

            set
            {
                if (_wall.Geometry.CheckBuckling == value)
                {
                    return;
                }

                // Recorded for undo before the flag changes, after the early return has skipped
                // unchanged values.
                DefaultChangeFactory.Current.OnChanging(this, "CheckBuckling", CheckBuckling, value, "CheckBuckling Changed");
                _wall.Geometry.CheckBuckling = value;

                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
                RaisePropertyChanged("CheckBuckling");

                // Visibility and the 20 m warning both read this flag.
                RaisePropertyChanged("IsBucklingVisible");
                RaisePropertyChanged("WarningBucklingLength");
            }
        }

        public bool IsBucklingCommon
        {
            get { return _wall.Geometry.IsBucklingCommon; }

            set
            {
                if (_wall.Geometry.IsBucklingCommon == value)
                {
                    return;
                }

                DefaultChangeFactory.Current.OnChanging(this, "IsBucklingCommon", IsBucklingCommon, value, "IsBucklingCommon Changed");
                _wall.Geometry.IsBucklingCommon = value;

                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
                RaisePropertyChanged("IsBucklingCommon");

                RaisePropertyChanged("IsBucklingVisible");
                RaisePropertyChanged("WarningBucklingLength");
            }
        }
        #endregion
        #endregion

        #region Methods

        #region Methods Open Dialogs
        private void ShowBucklingLength(Window window)
        {
            // Asks a dialog handler to open the wizard with the given window, and no result is
            // read back here.
            Messenger.Send(new OnOpenDialogMessage(_bucklingLengthWizard, window, false, true, false, false, null));
        }
        #endregion

        private bool CheckZTop(Length z)
        {
            // True means acceptable. An unset top accepts any level; otherwise a level may equal
            // the top but not exceed it.
            return ZTopSheetPile_internal.IsNaN() || z <= ZTopSheetPile_internal;
        }

        /// <summary>
        /// Returns true, meaning no pressure error, when either level is above the top or any value
        /// is NaN; those cases are reported by the other checks. Otherwise the level difference in
        /// the current unit system must stay within the WaterPressure maximum, or within 20 metres
        /// when no provider is set.
        /// For example, levels of 2 m and 15 m differ by 13, which passes the 20 limit.
        /// </summary>
        private bool CheckWaterPressure(Length z1, Length z2)
        {
            if (ZTopSheetPile_internal < z1 ||
                ZTopSheetPile_internal < z2 ||
                ZTopSheetPile_internal.IsNaN() ||
                z1.IsNaN() || z2.IsNaN())
            {
                return true;
            }
            // For example, under imperial units, levels of 3 m and 9 m differ by about 19.7 ft,
            // and that figure is compared with the maximum in feet.
            return _provider != null ?
                Math.Abs(UndoRedoViewModel.CurrentSystemUnit == Common.Enums.UnitSystem.Metric ? z1.Meters - z2.Meters : z1.Feet - z2.Feet) <= _provider.GetValidationData(DataValueType.WaterPressure).MaxValueDouble(UndoRedoViewModel.CurrentSystemUnit) :
                Math.Abs(z1.Meters - z2.Meters) <= 20;
        }

        public override void ResetValues()
        {
            _bucklingLengthWizard.ResetValues();
        }

        public override void SyncWithModel()
        {
            _bucklingLengthWizard.SyncWithModel();
        }

        public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDurabilityScenario> project)
        {
            // The base call comes first, so this view model's scenario manager is set, and then
            // the wizard gets the same project.
            base.SetProjectContext(project);
            _bucklingLengthWizard.SetProjectContext(project);
        }

        public override void Update()
        {
            RaisePropertyChanged("ZTopSheetPile");
            RaisePropertyChanged("ZWFront");
            RaisePropertyChanged("L");
            RaisePropertyChanged("ZWBack");
            RaisePropertyChanged("CheckBuckling");
            RaisePropertyChanged("IsBucklingCommon");

            RaisePropertyChanged("IsBucklingVisible");
            RaisePropertyChanged("WarningBucklingLength");
            // IsNedNull gets no notice of its own, because BucklingButtonsEnabled carries its
            // value.
            RaisePropertyChanged("BucklingButtonsEnabled");
            RaisePropertyChanged("IsMethodEC35");
            // The wizard is refreshed after this view model's own notices.
            _bucklingLengthWizard.Update();
        }
        #endregion
    }
}
