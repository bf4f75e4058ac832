/*
 * Front-side twin of the copy back list: the soil database dialog edits a clone of the wall's
 * front soil through it, and the clone reaches the wall only when the dialog validates.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class CopyFrontSoilLayerListViewModel : SideSoilLayerListViewModel, ICopyFrontSoilLayerListViewModel
    {
        #region Constructors
        public CopyFrontSoilLayerListViewModel() { }

        [InjectionConstructor]
        public CopyFrontSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }
        #endregion Constructors

        #region Properties
       

        /// <summary>
        /// Back-reference to the owning dialog, assigned in the dialog's constructor; IsSelnozaAbsi
        /// dereferences it, and each child receives it.
        /// </summary>
        public ISoilDatabaseViewModel SoilDatabase { get; set; }

        public override bool ShowSeismicPassive
        {
            get
            {
                return true;
            }
        }

        public override bool ShowSeismicActive
        {
            get
            {
                return true;
            }
        }

        public override bool ShowStaticActive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Because ShowStaticActive and ShowStaticPassive are true here, the inherited design flags
        /// reduce to the scenario test: with Eurocode7 and factor type A1M2R1 they are true even on
        /// this front side.
        /// </summary>
        public override bool ShowStaticPassive
        {
            get { return true; }
        }

        public override bool IsSelnozaAbsi => SoilDatabase.SoilType == SoiLayerType.LayerInGuideSpace;

       
        public ISoil CopySoil
        {
            get;
            private set;
        }

        protected override ISoil _modelContainer => CopySoil;

        public override string SideName => LanguageProvider.Get("Front");

        protected override SideType _side => SideType.FrontSide;

        #endregion Properties


        #region Methods

        /// <summary>
        /// Children edit layers of CopySoil and get the dialog, so their editability follows its
        /// soil type.
        /// </summary>
        protected override ISoilLayerViewModel CreateChildViewModel(ISoilLayer soilLayer)
        {
            return new CopySoilLayerViewModel(Messenger, soilLayer, _modelContainer, SoilDatabase);
        }

        public override void SyncWithModel()
        {
            // Cloning first is needed because base.SyncWithModel reads _modelContainer, which is
            // CopySoil.
            CopySoil = _wall.FrontSideProperties.Soil.CopyFrom();
            base.SyncWithModel();
        }

        #endregion Methods
    }
}
