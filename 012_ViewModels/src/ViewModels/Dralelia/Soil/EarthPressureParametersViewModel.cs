/*
 * Shows one set of earth-pressure parameters for a soil layer side (DeltaPhi, KGamma, KC, KMin) as
 * strings for binding, and checks each one against an EarthPressureParametersValidatable. Each
 * getter first reports the field's validity through CheckFieldInError and then formats the model
 * value. Each setter hands the entered text and a check delegate to SetPropertyNew, writes the
 * result into the shared IEarthPressureParameters object, and sends OnDataChangedMessage.
 * SetProjectContext must run before any property is read, because it is where the validator is
 * created.
 */
#region Using Directives

using System;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Providers;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

#endregion

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class EarthPressureParametersViewModel : HandleConversionViewModel<IDraleliaScenario>, IEarthPressureParametersViewModel
    {

        #region Fields

        /// <summary>
        /// Chooses the passive DataValueType (DeltaPPhi) over DeltaPhi. It is also passed to the
        /// validator.
        /// </summary>
        private bool _isPassive;
        private bool _isSeismic;
        /// <summary>
        /// These delegates are called only once, inside SetProjectContext. The validator keeps the
        /// booleans they return then and does not see later changes until the context is set again.
        /// </summary>
        private Func<bool> _tobeChecked;
        private Func<bool> _tobeCheckedGammaMin;
        protected IEarthPressureParameters _earthPressureParameters;
        private ISoilLayer _soilLayer;
        private SideType _side;
        /// <summary>
        /// Stays null until SetProjectContext builds it. Every getter and setter below calls into
        /// it.
        /// </summary>
        private EarthPressureParametersValidatable _validatable;

        #endregion

        #region Constructors

        /// <summary>
        /// Has no messenger and uses RegisterToken.None. None of the model fields are set, so the
        /// properties cannot be read on an instance built this way.
        /// </summary>
        public EarthPressureParametersViewModel() : base(null, RegisterToken.None)
        {

        }

        [InjectionConstructor]
        public EarthPressureParametersViewModel(IMessenger messenger, IEarthPressureParameters earthPressureParameters, ISoilLayer soilLayer, SideType side, bool isPassive, bool isSeismic, Func<bool> tobeChecked, Func<bool> tobeCheckedGammaMin) : base(messenger, RegisterToken.Dralelia)
        {
            _earthPressureParameters = earthPressureParameters;
            _soilLayer = soilLayer;
            _isPassive = isPassive;
            _isSeismic = isSeismic;
            _tobeChecked = tobeChecked;
            _tobeCheckedGammaMin = tobeCheckedGammaMin;
            _side = side;
        }

        #endregion
        #region Properties

        public string DeltaPhi
        {
            get
            {
                // Reading the property also refreshes its error state, so each binding read
                // re-validates the current model value before formatting it with F3.
                CheckFieldInError("DeltaPhi", _validatable.CheckDeltaPhi(_earthPressureParameters.DeltaPhi), _isPassive ? DataValueType.DeltaPPhi : DataValueType.DeltaPhi, Common.Language.LanguageProvider.GetError("SoilDeltaPhiError"));
                return _earthPressureParameters.DeltaPhi.FromDouble("F3");
            }
            set
            {
                // Do the Set Property. If well done, send message for DataHasChanged to refresh scenario
                _earthPressureParameters.DeltaPhi = SetPropertyNew(value, _earthPressureParameters.DeltaPhi, DeltaPhi, "DeltaPhi", _isPassive ? DataValueType.DeltaPPhi : DataValueType.DeltaPhi, Double.NaN,
                    x => _validatable.CheckDeltaPhi(x), LanguageProvider.GetError("SoilDeltaPhiError"));
                // The message goes out on every set, whatever SetPropertyNew decided. MVVM Light
                // delivers it only to recipients of type IDraleliaViewModel.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool SeismicInError
        {
            get
            {
                // Double.NaN is the value the setters pass where the ground-level setters pass the
                // current value. This flag is true when either KGamma or KC holds NaN.
                return Double.IsNaN(_earthPressureParameters.KGamma) || Double.IsNaN(_earthPressureParameters.KC);
            }
        }
        public bool SelnozaAbsiGammaInError
        {
            get
            {
                // True only when all three hold: KGamma is NaN or exactly 0, the base class's wall
                // has SoilLayer LayerInGuideSpace, and the set is not seismic. For example, KGamma
                // 0 in guide space and not seismic gives true, while the same values with
                // _isSeismic true give false.
                return (Double.IsNaN(_earthPressureParameters.KGamma) || _earthPressureParameters.KGamma == 0) && _wall.SoilLayer == SoiLayerType.LayerInGuideSpace && _isSeismic == false;
            }
        }

        public string KGamma
        {
            get
            {
                CheckFieldInError("KGamma", _validatable.CheckKGamma(_earthPressureParameters.KGamma), DataValueType.KGamma, Common.Language.LanguageProvider.GetError("SoilKGammaError"));
                return _earthPressureParameters.KGamma.FromDouble("F3");
            }
            set
            {
                _earthPressureParameters.KGamma = SetPropertyNew(value, _earthPressureParameters.KGamma, KGamma, "KGamma", DataValueType.KGamma, Double.NaN,
                    x => _validatable.CheckKGamma(x), LanguageProvider.GetError("SoilKGammaError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool KCInError
        {
            get
            {
                // The negation of the check used by the KC field. For example, a KC that CheckKC
                // rejects gives true here.
                return !_validatable.CheckKC(_earthPressureParameters.KC);
            }
        }
        public string KC
        {
            get
            {
                CheckFieldInError("KC", _validatable.CheckKC(_earthPressureParameters.KC), DataValueType.KC, Common.Language.LanguageProvider.GetError("SoilKCError"));
                return _earthPressureParameters.KC.FromDouble("F3");
            }
            set
            {
                _earthPressureParameters.KC = SetPropertyNew(value, _earthPressureParameters.KC, KC, "KC", DataValueType.KC, Double.NaN,
                    x => _validatable.CheckKC(x), LanguageProvider.GetError("SoilKCError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
      
        public string KMin
        {
            get
            {
                CheckFieldInError("KMin", _validatable.CheckKMin(_earthPressureParameters.KMin), DataValueType.KMin, Common.Language.LanguageProvider.GetError("SoilKMinError"));
                return _earthPressureParameters.KMin.FromDouble("F3");
            }
            set
            {
                _earthPressureParameters.KMin = SetPropertyNew(value, _earthPressureParameters.KMin, KMin, "KMin", DataValueType.KMin, Double.NaN,
                    x => _validatable.CheckKMin(x), LanguageProvider.GetError("SoilKMinError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        
        #endregion

        #region IProjectVM

        /// <summary>
        /// The base call has to come first, because the validator is built from _scenarioManager,
        /// _wall and _provider. Those are read immediately afterwards.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            _validatable = new EarthPressureParametersValidatable(_earthPressureParameters, _scenarioManager.CurrentScenario, _wall, _soilLayer, _side, _isPassive, _isSeismic, _provider, _tobeChecked(), _tobeCheckedGammaMin());
        }
        /// <summary>
        /// There is nothing to reset or sync, because every getter reads the model object directly.
        /// </summary>
        public override void ResetValues()
        {

        }
        public override void SyncWithModel()
        {

        }
        /// <summary>
        /// Raises the computed error flags together with the values, so error indicators bound to
        /// them are re-read whenever the values are.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("DeltaPhi");
            RaisePropertyChanged("SelnozaAbsiGammaInError");
            RaisePropertyChanged("SeismicInError");
            RaisePropertyChanged("KGamma");
            RaisePropertyChanged("KC");
            RaisePropertyChanged("KCInError");
            RaisePropertyChanged("KMin");
        }

        #endregion
    }
}
