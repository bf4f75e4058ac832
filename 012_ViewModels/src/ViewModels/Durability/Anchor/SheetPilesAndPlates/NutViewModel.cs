/*
 * Edits the two dimensions of one anchor nut, Dsg and E, as text in millimetres or inches while
 * storing them in metres on the INut model. Both fields are validated against the plate's
 * suggested nut, and Dsg also against E when a swivel is present. Every accepted edit sends
 * OnAnchorDataChangedMessage to durability view models. A front-plate nut may also copy its Dsg to
 * the back plate's nut when the project asks for shared values. Bolt and back-plate flags given at
 * construction decide how HasSwivel is found.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

using Common.Language;

using Business;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;
using Business.Interfaces;
using Business.Durability.Interface;
using ViewModels.Messages.Durability;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.Results.Data;
using ViewModels.ViewModels.Durability;

using Unity;
using Common.Extensions;
using ViewModels.Messages;
using UnitsNet;
using Business.Durability.Anchor;
using Providers.Calculation;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public class NutViewModel : HandleConversionViewModel<IDurabilityScenario>, INutViewModel
    {
        private IWall _wall;
        private IAnchorage _anchorage;
        private IAnchorFixationContext _anchorContext;
        private IWallAnchorParameters _wallParameters;

        private bool _isBolt;
        private bool _isBackPlate;
        private IAnchorCalculationProvider _anchorProvider;
        /// <summary>
        /// Starts true; nothing in this class reads it except the property that exposes it.
        /// </summary>
        private bool _dsgCanBeEdited = true;

        public NutViewModel() : base(null)
        {

        }

        [InjectionConstructor]
        public NutViewModel(IMessenger messenger, INut nut, IPlate plate, IWallAnchorParameters wallParameters, IWall wall, IAnchorage anchorage, IAnchorFixationContext anchorContext, IAnchorCalculationProvider anchorProvider, bool isBolt, bool isBackPlate)
            : base(messenger, RegisterToken.Durability)
        {
            Nut = nut;
            Plate = plate;

            _wallParameters = wallParameters;
            _isBolt = isBolt;
            _isBackPlate = isBackPlate;

            _wall = wall;
            _anchorage = anchorage;
            _anchorContext = anchorContext;
            _anchorProvider = anchorProvider;
        }

        public bool DsgCanBeEdited
        {
            get { return _dsgCanBeEdited; }
            // Raises a change on every set, even when the value is unchanged.
            set 
            { 
                _dsgCanBeEdited = value;
                RaisePropertyChanged(nameof(DsgCanBeEdited));
            }
        }

        public IPlate Plate { get; set; }

        /// <summary>
        /// A bolt never has a swivel; a back plate takes the Eurocode case flag from the wall
        /// parameters; any other nut asks the current scenario.
        /// </summary>
        public bool HasSwivel
        {
            get 
            {
                if (_isBolt)
                {
                    return false;
                }
                else if (_isBackPlate)
                {
                    return _wallParameters.EurocodeCase.IsSwivelPresent;
                }
                else
                {
                    return _scenarioManager.CurrentScenario.HasSwivel(_wallParameters);
                }
            }
        }

        public INut Nut { get; set; }

        /// <summary>
        /// Both branches give the suggested minimum. The upper bound is the plate validation
        /// maximum when E is unknown or there is no swivel, otherwise the plate nut's E, matching
        /// the extra rule in CheckDsg.
        /// </summary>
        private string _dsgErrorMessage
        {
            get 
            {
                if (double.IsNaN(Nut.E) || !HasSwivel)
                {
                    return string.Format(LanguageProvider.GetError("NutDSGError"), Plate.SuggestedPlate.Nut.Dsg.ToStrMillimetersOrInches(CurrentSystemUnit),
                        _provider.GetValidationData(DataValueType.Plate).MaxValue(CurrentSystemUnit));
                }
                return string.Format(LanguageProvider.GetError("NutDSGError"), Plate.SuggestedPlate.Nut.Dsg.ToStrMillimetersOrInches(CurrentSystemUnit),
                    Plate.Nut.E.ToStrMillimetersOrInches(CurrentSystemUnit));
            }
        }

        /// <summary>
        /// Wraps the metre value on the model so comparisons and unit conversion can use UnitsNet
        /// lengths.
        /// </summary>
        private UnitsNet.Length _dsg
        {
            get { return UnitsNet.Length.FromMeters(Nut.Dsg); }
            set { Nut.Dsg = value.Meters; }
        }

        /// <summary>
        /// Returns true when Dsg is in error. Example: suggested Dsg 30 mm, E 50 mm, swivel present
        /// gives 25 mm error, 40 mm fine, 50 mm error; without a swivel or with E NaN, 50 mm is
        /// fine.
        /// </summary>
        private bool CheckDsg(UnitsNet.Length dsg)
        {
            if (dsg.IsNaN())
            {
                return true;
            }
            if (dsg < UnitsNet.Length.FromMeters(Plate.SuggestedPlate.Nut.Dsg))
            {
                return true;
            }
            if (HasSwivel && !double.IsNaN(Nut.E) && dsg >= _e)
            {
                return true;
            }
            return false;
        }
      
        public string Dsg
        {
            get
            {
                CheckFieldInError(nameof(Dsg), _dsg, x => x.ToMillimetersOrInches(CurrentSystemUnit), CheckDsg, DataValueType.Plate, _dsgErrorMessage);

                return _dsg.FromMillimetersOrInches(CurrentSystemUnit);
            }

            set
            {
                // The current _dsg is passed as the fallback value, alongside the same checker and
                // message as the getter.
                _dsg = SetProperty(value, _dsg, Dsg, nameof(Dsg), DataValueType.Plate, _dsg, 
                    x => x.ToMillimetersOrInches(CurrentSystemUnit), CheckDsg, _dsgErrorMessage);

                RaisePropertyChanged(nameof(Dsg));

                // Only the front-plate nut propagates, and only when the project reports that
                // front and back plate nut values are shared; the back plate's own edits are not
                // copied back.
                if ((_scenarioManager as IDurabilityProject).IsCommonCurrentAnchorFixationContextFrontPlateNutValue_With_BoltContextBackPlateNutValue && !_isBackPlate)
                {
                    // Takes Dsg from Nut.CopyFrom() rather than from Nut directly.
                    _anchorContext.BackPlate.Nut.Dsg = Nut.CopyFrom().Dsg;
                }

                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        private string _eErrorMessage
        {
            get { return string.Format(LanguageProvider.GetError("NutEError"), Plate.SuggestedPlate.Nut.E.ToStrMillimetersOrInches(CurrentSystemUnit),
                _provider.GetValidationData(DataValueType.Plate).MaxValue(CurrentSystemUnit)); }
        }

        private UnitsNet.Length _e
        {
            get { return UnitsNet.Length.FromMeters(Nut.E); }
            set { Nut.E = value.Meters; }
        }
        
        public string E
        {
            get
            {
                // E is in error when NaN or below the suggested plate nut's E; no upper bound is
                // checked here even though the message names the plate maximum.
                CheckFieldInError(nameof(E), _e, x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < UnitsNet.Length.FromMeters(Plate.SuggestedPlate.Nut.E), DataValueType.Plate, _eErrorMessage);

                return _e.FromMillimetersOrInches(CurrentSystemUnit);
            }

            set
            {
                // E also feeds the Dsg check, so a new E changes Dsg's error state the next time
                // Dsg is read, for example on Update.
                _e = SetProperty(value, _e, E, nameof(E), DataValueType.Plate, _e,
                    x => x.ToMillimetersOrInches(CurrentSystemUnit), x => x.IsNaN() || x < UnitsNet.Length.FromMeters(Plate.SuggestedPlate.Nut.E), _eErrorMessage);

                RaisePropertyChanged(nameof(E));
                Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            }
        }

        public override void ResetValues()
        {
            
        }

        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// Re-raising HasSwivel, Dsg and E makes the view re-read both fields and run their error
        /// checks again.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("HasSwivel");
            RaisePropertyChanged("Dsg");
            RaisePropertyChanged("E");
        }
    }
}
