/*
 * Specializes the load view model for loads applied to the soil on one side of the wall. It adds
 * the Q value, a front-side flag and a Z error message built from that side's natural ground
 * level. Q is read and written through the loads record cast to ISoilLoads. Q is checked through
 * the base validatable cast to SoilLoadsValidatable.
 */
using Business.Dralelia;
using Business.Dralelia.Interface;
using CommonServiceLocator;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Unity;
using Common.Extensions;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public abstract class SoilLoadsViewModel : DraleliaLoadsViewModel, ISoilLoadsViewModel
    {
        #region files

        protected abstract SideType SideType { get; }

        /// <summary>
        /// Ground level of this side; its Z0 is inserted into the Z error message.
        /// </summary>
        protected abstract INaturalGroundLevel _groundlevel { get; }

        #endregion

        public SoilLoadsViewModel()
        {
        }

        public SoilLoadsViewModel(IMessenger messenger, ISoilLoads soilLoads) : base(messenger, soilLoads)
        {
        }

        [InjectionConstructor]
        public SoilLoadsViewModel(IMessenger messenger) : base(messenger)
        {
        }

        #region ISoilLoadsViewModel files

        public bool IsFront => SideType == SideType.FrontSide;

        /// <summary>
        /// Null when _loads is not an ISoilLoads, and the Q getter and setter then fail.
        /// </summary>
        protected ISoilLoads _soilLoads => _loads as ISoilLoads;

        /// <summary>
        /// The text depends on the scenario's elevation definition. With Elevation, Z0 is shown as
        /// a level in meters or feet. Otherwise the depth message is used and the same figure goes
        /// through ToStrDepth.
        /// </summary>
        protected override string _zError
        {
            get
            {
                if (_scenarioManager.CurrentScenario.ElevationDefinition ==
                    ElevationDefinitionType.Elevation)
                {
                    return string.Format(LanguageProvider.GetError("LoadsZError"),
                        UnitsNet.Length.FromMeters(_groundlevel.Z0).FromMetersOrFeet(
                            CurrentSystemUnit, "N2", "F2"));
                }
                else
                {
                    return string.Format(LanguageProvider.GetError("LoadsZErrorDepth"),
                        UnitsNet.Length.FromMeters(_groundlevel.Z0).FromMetersOrFeet(
                            CurrentSystemUnit, "N2", "F2").ToStrDepth(ElevationDefinitionType.Depth));
                }
            }
        }

        /// <summary>
        /// Virtual so a derived class can report Q under another data value type when its error
        /// state is tracked.
        /// </summary>
        public virtual DataValueType QValueType => DataValueType.LoadsQ;

        public string Q
        {
            get
            {
                // Q is validated on each read, like Z in the base class.
                CheckFieldInError("Q", _soilValidatable.CheckQ(_soilLoads.Q), QValueType,
                    LanguageProvider.GetError("LoadsQError"));
                return _soilLoads.Q.FromKiloNewtonPerm2OrLbfrFt2(CurrentSystemUnit, "N2");
            }
            set
            {
                _soilLoads.Q = SetPropertyNew(value, _soilLoads.Q, Q,
                    nameof(Q), QValueType, double.NaN, x =>
                        _soilValidatable.CheckQ(x), LanguageProvider.GetError("LoadsQError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Null unless the base validatable is a SoilLoadsValidatable.
        /// </summary>
        private SoilLoadsValidatable _soilValidatable => _validatable as SoilLoadsValidatable;

        #endregion

        #region conversionHandle implementation

        public override void ResetValues()
        {
            base.ResetValues();
        }

        public override void SyncWithModel()
        {
            base.SyncWithModel();
        }

        /// <summary>
        /// Adds Q and IsFront to the notifications raised by the base class.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(Q));
            RaisePropertyChanged(nameof(IsFront));
        }

        #endregion
    }
}
