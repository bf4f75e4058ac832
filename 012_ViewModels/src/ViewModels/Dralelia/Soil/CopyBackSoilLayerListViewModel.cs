/*
 * Back-side soil list used inside the soil database dialog; it works on a clone of the wall's back
 * soil, so edits stay off the wall until the dialog writes the clone back. The dialog sets
 * SoilDatabase, then SyncWithModel takes a fresh clone and builds the children, which read the
 * dialog's soil type.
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
    public class CopyBackSoilLayerListViewModel : SideSoilLayerListViewModel, ICopyBackSoilLayerListViewModel
    {
        #region Constructors
        public CopyBackSoilLayerListViewModel() { }

        [InjectionConstructor]
        public CopyBackSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set by the soil database dialog's constructor; IsSelnozaAbsi and every child dereference
        /// it, so it must be set before either is read.
        /// </summary>
        public ISoilDatabaseViewModel SoilDatabase { get; set; }

        /// <summary>
        /// Forced to true like the other three flags here, so these columns show whatever the
        /// scenario.
        /// </summary>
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

        public override bool ShowStaticPassive
        {
            get { return true; }
        }

        public ISoil CopySoil
        {
            get;
            private set;
        }

        protected override ISoil _modelContainer => CopySoil;

        /// <summary>
        /// Reads the dialog's pending soil type, not the wall's, so the table reacts before
        /// Validate writes it to the wall.
        /// </summary>
        public override bool IsSelnozaAbsi => SoilDatabase.SoilType == SoiLayerType.LayerInGuideSpace;

        public override string SideName => LanguageProvider.Get("Back");

        protected override SideType _side => SideType.BackSide;

        #endregion Properties


        #region Methods
        public override void SyncWithModel()
        {
            // The clone must exist before base.SyncWithModel builds children from _modelContainer;
            // each call clones again and so discards earlier unsaved edits.
            CopySoil = _wall.BackSideProperties.Soil.CopyFrom();
            base.SyncWithModel();
        }
        protected override ISoilLayerViewModel CreateChildViewModel(ISoilLayer soilLayer)
        {
            return new CopySoilLayerViewModel(Messenger, soilLayer, _modelContainer, SoilDatabase);
        }
        #endregion Methods
    }
}
