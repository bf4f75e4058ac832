/*
 * Soil layer list for the layers stored in the soil database: the dialog loads DataBaseSoil from
 * the data provider, syncs this list, and saves DataBaseSoil back on validation. Its visibility
 * flags are fixed rather than derived from the scenario, and its children are plain back-side
 * layer rows.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class DatabaseSoilLayerListViewModel : SoilLayerListViewModel, IDatabaseSoilLayerListViewModel
    {
        #region Constructors
        public DatabaseSoilLayerListViewModel() { }

        [InjectionConstructor]
        public DatabaseSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }
        #endregion Constructors

        #region Properties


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

        /// <summary>
        /// The only front flag shown; ShowStaticActiveFront and ShowStaticActiveDesignFront stay
        /// false.
        /// </summary>
        public override bool ShowSeismicActiveFront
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

        public override bool ShowStaticActiveFront
        {
            get
            {
                return false;
            }
        }

        public override bool ShowStaticPassive
        {
            get { return true; }
        }

        /// <summary>
        /// Fixed true, unlike the side lists, where this needs Eurocode7 and one of three factor
        /// types.
        /// </summary>
        public override bool ShowStaticActiveDesign
        {
            get { return true; }
        }

        public override bool ShowStaticPassiveDesign
        {
            get { return true; }
        }

        public override bool ShowStaticActiveDesignFront
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Assigned by the dialog's Load before SyncWithModel; until then _modelContainer is null.
        /// </summary>
        public ISoil DataBaseSoil { get; set; }

        protected override ISoil _modelContainer => DataBaseSoil;

        #endregion Properties

        protected override ISoilLayerViewModel CreateChildViewModel(ISoilLayer soilLayer)
        {
            // SideType.BackSide is passed for every database row.
            return new SoilLayerViewModel(Messenger, soilLayer, _modelContainer, SideType.BackSide);
        }

    }
}
