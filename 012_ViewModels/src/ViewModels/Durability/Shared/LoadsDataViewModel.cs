/*
 * Presents one load row as formatted text fields bound to the UI and writes edits back to the
 * ILoads model. The row holds the level Z, deflection E, forces NEd and VEd, moment MEd and a
 * buckling length. Each field works the same way: a typed property converts between model doubles
 * and UnitsNet quantities. The public string property checks that value with CheckFieldInError on
 * read and runs SetProperty on write with the same converter and error rule. It then raises change
 * notification and messages the durability view models. Wall geometry and the calculation method
 * are read live through _wall and _scenarioManager, so validity can change without an edit, and
 * Update re-raises every binding for that case.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using System;
using UnitsNet;
using Common.Extensions;
using Business.Shared.Interface;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;
using Unity;
using Common.Enums;
using ViewModels.Messages.Durability;
using ViewModels.Messages;
using Business.Durability.Anchor;
using ViewModels.ViewModels.Durability.Anchor;
using System.Windows;
using Common.Configuration;

namespace ViewModels.ViewModels.Durability.Shared
{
    public class LoadsDataViewModel : HandleConversionViewModel<IDurabilityScenario>, ILoadsDataViewModel
    {
        private bool _isToPrint;

        /// <summary>
        /// The two constructors differ only in whether a RegisterToken reaches the base. Each
        /// stores the loads model, which every field property reads and writes directly.
        /// </summary>
        public LoadsDataViewModel(ILoads loads, IMessenger messenger, RegisterToken token)
            : base(messenger, token)
        {
            Model = loads;
        }

        public LoadsDataViewModel(ILoads loads, IMessenger messenger)
            : base(messenger)
        {
            Model = loads;
        }

        public ILoads Model { get; set; }

        /// <summary>
        /// Optional nested result view model; Update refreshes it only when it is set.
        /// </summary>
        public IAnchorLoadResultViewModel AnchorLoadResult { get; set; }

        /// <summary>
        /// Overridable; the base row always shows VEd.
        /// </summary>
        public virtual bool ShowVed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overridable; the base row is editable only in anchor mode, a global configuration flag,
        /// so every base row gives the same answer.
        /// </summary>
        public virtual bool IsEditable
        {
            get
            {
                return ConfigurationHandler.DurabilityIsAnchorMode;
            }
        }

        public bool IsToPrint
        {
            get
            {
                return _isToPrint;
            }
            set
            {
                if (value == _isToPrint)
                {
                    return;
                }
                _isToPrint = value;
                RaisePropertyChanged("IsToPrint");
            }
        }

        public int Number
        {
            get
            {
                return Model.Number;
            }
            set
            {
                if (value == Model.Number)
                {
                    return;
                }
                Model.Number = value;
                RaisePropertyChanged("Number");
            }
        }

        /// <summary>
        /// Model.Z holds metres; this wraps it as a Length so that checks such as the comparison
        /// with _zTop work on quantities.
        /// </summary>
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

        public string Z
        {
            get
            {
                // A level is in error when it is NaN or above the top of the sheet pile. With
                // ZTopSheetPile at 10 m, 10 m passes and 10.01 m is flagged with the ZLoadsError
                // text.
                CheckFieldInError("Z", _z, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN() || x > _zTop,
                    DataValueType.Z, LanguageProvider.GetError("ZLoadsError"));
                return _z.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // SetProperty receives the current value, the current text, and the same converter
                // and error rule as the getter's check. Its result is written to Model.Z through
                // _z before the notification and the message go out.
                _z = SetProperty(value, _z, Z, "Z", DataValueType.Z, _z,
                     x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => x.IsNaN() || x > _zTop,
                     LanguageProvider.GetError("ZLoadsError"));
                RaisePropertyChanged("Z");
                // Send with IDurabilityViewModel as the target type delivers only to recipients of
                // that type, so only the durability view models react to the edit.
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The top of the sheet pile in metres, taken from the wall geometry. It is re-read on
        /// every check, so moving the pile top can put an unchanged Z into error.
        /// </summary>
        protected Length _zTop
        {
            get
            {
                return Length.FromMeters(_wall.Geometry.ZTopSheetPile);
            }
        }

        /// <summary>
        /// The model keeps deflection in metres, so a stored 0.015 is 15 when shown in millimetres.
        /// </summary>
        private Length _e
        {
            get
            {
                return Length.FromMeters(Model.E);
            }
            set
            {
                Model.E = value.Meters;
            }
        }

        public string E
        {
            get
            {
                CheckFieldInError("E", _e, x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 0, 2), x => x.IsNaN(), DataValueType.DeflectionE, LanguageProvider.GetError("DeflectionEError"));
                return _e.FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N0", "N2");
            }
            set
            {
                _e = SetProperty(value, _e, E, "E", DataValueType.DeflectionE, _e,
                     x => x.ToMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, 0, 2), x => x.IsNaN(),
                     LanguageProvider.GetError("DeflectionEError"));
                RaisePropertyChanged("E");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// NEd, MEd and VEd are stored in thousands of kilonewtons. A model value of 0.5 reads as
        /// 500 kN, and writing 500 kN stores 0.5.
        /// </summary>
        private Force _nEd
        {
            get
            {
                return Force.FromKilonewtons(Model.NEd) * 1000d;
            }
            set
            {
                Model.NEd = value.Kilonewtons / 1000d;
            }
        }

        public string NEd
        {
            get
            {
                // NEd and VEd go through the per-length conversions, while MEd uses the plain
                // force conversion. Each of them flags only NaN.
                CheckFieldInError("NEd", _nEd, x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                    x => x.IsNaN(), DataValueType.NEd, LanguageProvider.GetError("NEdError"));
                return _nEd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N0", "N1");
            }
            set
            {
                _nEd = SetProperty(value, _nEd, NEd, "NEd", DataValueType.NEd, _nEd,
                     x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(),
                     LanguageProvider.GetError("NEdError"));
                RaisePropertyChanged("NEd");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        protected virtual Force _mEd
        {
            get
            {
                return Force.FromKilonewtons(Model.MEd) * 1000d;
            }
            set
            {
                Model.MEd = value.Kilonewtons / 1000d;
            }
        }

        public string MEd
        {
            get
            {
                CheckFieldInError("MEd", _mEd, x => x.ToKNewtonOrKips(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(),
                    DataValueType.MEd, LanguageProvider.GetError("MEdError"));
                return _mEd.FromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit, "N0", "N1");
            }
            set
            {
                _mEd = SetProperty(value, _mEd, MEd, "MEd", DataValueType.MEd, _mEd,
                     x => x.ToKNewtonOrKips(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(),
                     LanguageProvider.GetError("MEdError"));
                RaisePropertyChanged("MEd");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        private Force _vEd
        {
            get
            {
                return Force.FromKilonewtons(Model.VEd) * 1000d;
            }
            set
            {
                Model.VEd = value.Kilonewtons / 1000d;
            }
        }

        public string VEd
        {
            get
            {
                CheckFieldInError("VEd", _vEd, x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit),
                    x => x.IsNaN(), DataValueType.VEd, LanguageProvider.GetError("VEdError"));
                return _vEd.FromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N0", "N1");
            }
            set
            {
                _vEd = SetProperty(value, _vEd, VEd, "VEd", DataValueType.VEd, _vEd,
                     x => x.ToKNewtonOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(),
                     LanguageProvider.GetError("VEdError"));
                RaisePropertyChanged("VEd");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool WarningBucklingLength
        {
            get
            {
                // Set when the buckling length exceeds 20 m: 20 m gives false and 20.5 m gives
                // true. It reads the model directly, so it is raised again after a buckling edit
                // and in Update.
                return _bucklingLength.Meters > 20;
            }
        }

        /// <summary>
        /// Returns true when the buckling length is in error. ASD never flags it. Otherwise
        /// NaN is an error, as is a length within 0.1 mm of zero when buckling is checked per load
        /// (not common), the check is on and NEd is non-zero.
        /// </summary>
        private bool CheckBucklingLength(Length buckling)
        {
            if (_scenarioManager.CurrentScenario.CalculationMethod == CalculationMethod.ASD)
            {
                return false;
            }
            else
            {
                if (buckling.IsNaN())
                {
                    return true;
                }
                // The tolerance is 0.1 mm either side of zero, so a stored 0.00005 m (0.05 mm)
                // counts as zero and is an error when the other conditions hold.
                if (buckling.Equals(Length.Zero, Length.FromMillimeters(0.1)) && !_wall.Geometry.IsBucklingCommon && _wall.Geometry.CheckBuckling && Model.NEd != 0)
                {
                    return true;
                }
                return false;
            }
        }

        private Length _bucklingLength
        {
            get
            {
                return Length.FromMeters(Model.BucklingLength);
            }
            set
            {
                Model.BucklingLength = value.Meters;
            }
        }

        public string BucklingLength
        {
            get
            {
                // The error rule is CheckBucklingLength, so validity also depends on the
                // calculation method, the wall's buckling settings and this row's NEd.
                CheckFieldInError("BucklingLength", _bucklingLength, x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => CheckBucklingLength(x),
                    DataValueType.BucklingLength, LanguageProvider.GetError("BucklingLengthError"));
                return _bucklingLength.FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "N1");
            }
            set
            {
                _bucklingLength = SetProperty(value, _bucklingLength, BucklingLength, "BucklingLength", DataValueType.BucklingLength, _bucklingLength,
                     x => x.ToMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, 2, int.MaxValue), x => CheckBucklingLength(x),
                     LanguageProvider.GetError("BucklingLengthError"));
                RaisePropertyChanged("BucklingLength");
                // The warning derives from the same model value, so it has to be raised together
                // with the field.
                RaisePropertyChanged("WarningBucklingLength");
                Messenger.Send<OnDataChangedMessage, IDurabilityViewModel>(new OnDataChangedMessage());
            }
        }

        public bool IsBucklingVisible
        {
            get
            {
                // Per-load buckling input appears only when buckling is checked, is not shared
                // across loads, and the method is EC3.
                return !_wall.Geometry.IsBucklingCommon && _wall.Geometry.CheckBuckling && _scenarioManager.CurrentScenario.CalculationMethod == Common.Enums.CalculationMethod.EC3;
            }
        }

        /// <summary>
        /// Left empty: every field is read from Model on each get.
        /// </summary>
        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// Re-raises every bound value, including IsEditable and ShowVed, which depend on scenario
        /// state, then cascades to the nested anchor result if one is set.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("ShowVed");
            RaisePropertyChanged("E");
            RaisePropertyChanged("Z");
            RaisePropertyChanged("MEd");
            RaisePropertyChanged("NEd");
            RaisePropertyChanged("VEd");
            RaisePropertyChanged("Number");
            RaisePropertyChanged("BucklingLength");
            RaisePropertyChanged("WarningBucklingLength");
            RaisePropertyChanged("IsEditable");
            RaisePropertyChanged("AnchorLoadResult");
            AnchorLoadResult?.Update();
        }
    }
}
