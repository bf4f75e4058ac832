/*
 * Specializes the load view model for loads acting on the wall itself. It adds an Alpha value read
 * and written through the loads record cast to IWallLoads. Alpha is checked through the base
 * validatable cast to WallLoadsValidatable. Z errors quote the top of the sheet pile from the wall
 * geometry as the reference level.
 */
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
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
    public abstract class WallLoadsViewModel : DraleliaLoadsViewModel, IWallLoadsViewModel
    {
        #region files

        #endregion

        public WallLoadsViewModel()
        {
        }

        /// <summary>
        /// Unity selects this constructor; the loads record is passed to the base class as the
        /// record every getter reads.
        /// </summary>
        [InjectionConstructor]
        public WallLoadsViewModel(IMessenger messenger, IWallLoads loads) : base(messenger, loads)
        {
            _loads = loads;
        }

        #region IWallLoadsViewModel files

        /// <summary>
        /// Chooses the wording by the scenario's elevation definition and inserts the sheet-pile
        /// top level. It is converted to the current unit system and, in depth mode, passed through
        /// ToStrDepth.
        /// </summary>
        protected override string _zError
        {
            get
            {
                if (_scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Elevation)
                {
                    return string.Format(LanguageProvider.GetError("LoadsZError"),
                        UnitsNet.Length.FromMeters(_wall.Geometry.ZTopSheetPile).FromMetersOrFeet(
                            CurrentSystemUnit, "N2", "F2"));
                }
                else
                {
                    return string.Format(LanguageProvider.GetError("LoadsZErrorDepth"),
                        UnitsNet.Length.FromMeters(_wall.Geometry.ZTopSheetPile).FromMetersOrFeet(
                            CurrentSystemUnit, "N2", "F2").ToStrDepth(ElevationDefinitionType.Depth));
                }
            }
        }

        /// <summary>
        /// Null when _loads is not an IWallLoads.
        /// </summary>
        protected IWallLoads _wallLoads => _loads as IWallLoads;
        public string Alpha
        {
            get
            {
                // Alpha is checked on every read, so its error state follows the stored value.
                CheckFieldInError("Alpha", _wallLoadsValidatable.CheckAlpha(_wallLoads.Alpha),
                    DataValueType.LoadsAlpha,
                    LanguageProvider.GetError("LoadsAlphaError"));
                // Alpha is a plain number, so it is formatted without any unit conversion.
                return _wallLoads.Alpha.FromDouble();
            }
            set
            {
                _wallLoads.Alpha = SetPropertyNew(value, _wallLoads.Alpha, Alpha,
                    nameof(Alpha), DataValueType.LoadsAlpha, double.NaN, x =>
                        _wallLoadsValidatable.CheckAlpha(x), LanguageProvider.GetError("LoadsAlphaError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Null unless the base validatable is a WallLoadsValidatable.
        /// </summary>
        private WallLoadsValidatable _wallLoadsValidatable => _validatable as WallLoadsValidatable;

        #endregion

        #region conversionHandle implementation

        /// <summary>
        /// Adds Alpha to the notifications raised by the base class.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged(nameof(Alpha));
        }

        #endregion
    }
}
