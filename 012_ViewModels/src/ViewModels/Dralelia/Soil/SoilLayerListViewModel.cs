/*
 * Base for every soil layer list in the dialog and the wall views: it builds on the generic list
 * base with soil layer rows over an ISoil container, declares the column visibility flags each
 * subclass must supply, and re-raises change notification for all of them in Update, so a view
 * re-reads the flags after any refresh.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public abstract class SoilLayerListViewModel : HandleListViewModel<ISoilLayerViewModel, IDraleliaViewModel, ISoilLayer, ISoil, IDraleliaScenario>, ISoilLayerListViewModel
    {
        #region Constructors
        public SoilLayerListViewModel() : base(null, Common.Enums.RegisterToken.None) { }

        [InjectionConstructor]
        public SoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) 
            : base(messenger, dataProvider, Common.Enums.RegisterToken.All)
        {

        }
        #endregion Constructors

        #region Properties

        public bool ShowSeismic { get => _scenarioManager.CurrentScenario.SeismicCalculation;}

        /// <summary>
        /// The default reads the saved wall soil type; the copy lists override it to read the
        /// dialog's pending type.
        /// </summary>
        public virtual bool IsSelnozaAbsi => _wall.SoilLayer == SoiLayerType.LayerInGuideSpace;

        /// <summary>
        /// Plain property with no change notification; the dialog's import and export commands read
        /// it to decide whether they are enabled.
        /// </summary>
        public ISoilLayerViewModel SelectedSoilLayer { get; set; }

        public abstract bool ShowSeismicPassive { get; }

        public abstract bool ShowSeismicActive { get; }

        public abstract bool ShowStaticActive { get; }

        public abstract bool ShowStaticActiveDesign { get; }

        public abstract bool ShowStaticPassive { get; }

        public abstract bool ShowStaticPassiveDesign { get; }

        public abstract bool ShowStaticActiveFront { get; }

        public abstract bool ShowStaticActiveDesignFront { get; }

        public abstract bool ShowSeismicActiveFront { get; }
        #endregion Properties

        #region Methods
        public override void Update()
        {
            // base.Update runs first, then every flag is re-raised, so bindings see values
            // computed from the refreshed state.
            base.Update();
            RaisePropertyChanged(nameof(ShowSeismic));
            RaisePropertyChanged(nameof(IsSelnozaAbsi));
            RaisePropertyChanged(nameof(ShowStaticPassive));
            RaisePropertyChanged(nameof(ShowStaticPassiveDesign));
            RaisePropertyChanged(nameof(ShowStaticActive));
            RaisePropertyChanged(nameof(ShowStaticActiveDesign));
            RaisePropertyChanged(nameof(ShowStaticActiveFront));
            RaisePropertyChanged(nameof(ShowStaticActiveDesignFront));
            RaisePropertyChanged(nameof(ShowSeismicActive));
            RaisePropertyChanged(nameof(ShowSeismicActiveFront));
            RaisePropertyChanged(nameof(ShowSeismicPassive));
        }
        #endregion Methods
    }
}
