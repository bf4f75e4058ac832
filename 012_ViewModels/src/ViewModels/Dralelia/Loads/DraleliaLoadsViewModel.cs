/*
 * Base for load view models that expose one IDraleliaLoads record to the UI. The record's number,
 * nature, type and level Z become bindable values. Nature and type are shown as selector indexes
 * into fixed lists. Z is shown as text in meters or feet. Each edit is recorded for undo and then
 * announced to IDraleliaViewModel recipients with OnDataChangedMessage. Derived classes supply the
 * Z error text and the validatable object that checks Z.
 */
using System;
using System.Collections.Generic;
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
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public abstract class DraleliaLoadsViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaLoadsViewModel
    {
        #region files

        /// <summary>
        /// Message shown when Z fails validation. Derived classes word it around their own
        /// reference level.
        /// </summary>
        protected abstract string _zError { get; }

        /// <summary>
        /// The list order fixes the selector mapping: index 0 is Favorable and index 1 is
        /// Unfavorable.
        /// </summary>
        public List<LoadsNature> LoadsNatureValue { get; } = new List<LoadsNature> {
            LoadsNature.Favorable,
            LoadsNature.Unfavorable
        };

        public List<SoilLoadsType> LoadsType { get; } = new List<SoilLoadsType>
        {
            SoilLoadsType.Permanent,
            SoilLoadsType.Variable
        };

        #endregion

        public DraleliaLoadsViewModel() : base()
        {
        }

        /// <summary>
        /// Lets a caller hand in the loads record directly. The injection constructor below leaves
        /// _loads unset, so it must be assigned before any property is read.
        /// </summary>
        public DraleliaLoadsViewModel(IMessenger messenger, IDraleliaLoads loads) : base(messenger, RegisterToken.None)
        {
            _loads = loads;
        }

        [InjectionConstructor]
        public DraleliaLoadsViewModel(IMessenger messenger) : base(messenger, RegisterToken.None)
        {
        }

        #region IDraleliaLoadsViewModel files

        protected virtual IDraleliaLoads _loads { get; set; }

        /// <summary>
        /// Setting the same number again returns early, so no change notification is raised.
        /// </summary>
        public int Number
        {
            get { return _loads.Number; }
            set
            {
                if (value == _loads.Number) return;

                _loads.Number = value;
                RaisePropertyChanged();
            }
        }

        public string LoadsNatureName => LanguageProvider.Get("LoadsNature_" + _loads.Nature.GetDescription());

        /// <summary>
        /// Maps the model's nature to its position in LoadsNatureValue, falling back to 0 when the
        /// nature is not in the list. The setter indexes the list directly, so an index outside
        /// 0..1 throws.
        /// </summary>
        private int _loasdNatureSelectedIndex
        {
            get
            {
                int index = LoadsNatureValue.FindIndex(x => x == _loads.Nature);

                return index != -1 ? index : 0;
            }
            set { _loads.Nature = LoadsNatureValue[value]; }
        }

        public int LoadsNatureSelectedIndex
        {
            get { return _loasdNatureSelectedIndex; }
            set
            {
                // -1, the index a selector reports when nothing is selected, is ignored so the
                // model keeps its nature.
                if (value == LoadsNatureSelectedIndex || value == -1) return;

                // The old and new indexes are recorded before the write, so MonitoredUndo can put
                // the previous selection back.
                DefaultChangeFactory.Current.OnChanging(this, "LoadsNatureSelectedIndex", _loasdNatureSelectedIndex,
                    value, "LoadsNatureSelectedIndex Changed");
                _loasdNatureSelectedIndex = value;
                // The message goes only to recipients of type IDraleliaViewModel.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public string LoadsTypeName => LanguageProvider.Get("SoilLoadsType_" + _loads.Type.GetDescription());

        /// <summary>
        /// Same mapping as the nature index, but over LoadsType: 0 is Permanent, 1 is Variable, and
        /// a type missing from the list reads as 0.
        /// </summary>
        private int _loasdTypeSelectedIndex
        {
            get
            {
                int index = LoadsType.FindIndex(x => x == _loads.Type);

                return index != -1 ? index : 0;
            }
            set { _loads.Type = LoadsType[value]; }
        }

        public int LoadsTypeSelectedIndex
        {
            get { return _loasdTypeSelectedIndex; }
            set
            {
                if (value == LoadsTypeSelectedIndex || value == -1) return;

                DefaultChangeFactory.Current.OnChanging(this, "LoadsTypeSelectedIndex",
                    _loasdTypeSelectedIndex, value, "LoadsTypeSelectedIndex Changed");
                _loasdTypeSelectedIndex = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(
                    new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Wraps the stored meters as a Length, so the setter can take a value parsed in either
        /// unit system.
        /// </summary>
        public Length _z
        {
            get { return UnitsNet.Length.FromMeters(_loads.Z); }
            set { _loads.Z = value.Meters; }
        }

        public string Z
        {
            get
            {
                // The check runs on every read, so the field's error state is refreshed whenever a
                // binding re-reads Z.
                CheckFieldInError("Z", _validatable.CheckZ(_loads.Z), DataValueType.Z, _zError);
                return _z.FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                // A rejected entry keeps the level as it was; the lambda checks the value in
                // meters, whatever unit was typed.
                _z = SetPropertyNew(value, _z, Z,
                    "Z", DataValueType.Z, _z,
                    x => _validatable.CheckZ(x.Meters), _zError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(
                    new OnDataChangedMessage());
            }
        }

        #endregion

        /// <summary>
        /// Z is checked through this object, but this class never assigns it. The Z getter needs it
        /// to be set first.
        /// </summary>
        protected DraleliaLoadsValidatable _validatable { get; set; }

        #region conversionHandle implementation

        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
        }

        /// <summary>
        /// Nothing to reset at this level; the loads record is read live by each getter.
        /// </summary>
        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Raises change notifications for the bound values. The bindings then re-read them, and
        /// the validating getters refresh their error states.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("ElevationDefinition");
            RaisePropertyChanged(nameof(LoadsType));
            RaisePropertyChanged(nameof(LoadsTypeSelectedIndex));
            RaisePropertyChanged(nameof(LoadsNatureValue));
            RaisePropertyChanged(nameof(LoadsNatureSelectedIndex));
            RaisePropertyChanged(nameof(Z));
        }

        #endregion
    }
}
