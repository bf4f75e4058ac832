/*
 * Binds a soil layer list to the back-side soil of the current wall, with no copy; the base class
 * supplies the visibility flags, child rows and refresh, and this class only fixes the side, its
 * label and the soil source.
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
    public class BackSoilLayerListViewModel : SideSoilLayerListViewModel, IBackSoilLayerListViewModel
    {
        #region Constructors
        public BackSoilLayerListViewModel() { }

        [InjectionConstructor]
        public BackSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Evaluated on each access, so a subclass that overrides _wall changes which wall's back
        /// soil is shown.
        /// </summary>
        protected override ISoil _modelContainer => _wall.BackSideProperties.Soil;

        public override string SideName => LanguageProvider.Get("Back");

        protected override SideType _side => SideType.BackSide;

        #endregion Properties
    }
}
