/*
 * Binds a soil layer list directly to the current wall's front-side soil, leaving visibility
 * logic, child creation and refresh to the side base class; as a front list its ShowStaticActive
 * is false.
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
    public class FrontSoilLayerListViewModel : SideSoilLayerListViewModel, IFrontSoilLayerListViewModel
    {
        #region Constructors
        public FrontSoilLayerListViewModel() { }

        [InjectionConstructor]
        public FrontSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Re-read on each access, so it tracks whichever wall _wall resolves to.
        /// </summary>
        protected override ISoil _modelContainer => _wall.FrontSideProperties.Soil;

        protected override SideType _side => SideType.FrontSide;

        public override string SideName => LanguageProvider.Get("Front");
        #endregion Properties
    }
}
