/*
 * Front-side Caquot loads. It gives the base class the wall's front-side Caquot loads, the front
 * soil ground level, the FrontSide side type and a localized "Front" label.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class FrontCaquotLoadsViewModel : CaquotLoadsViewModel, IFrontCaquotLoadsViewModel
    {
        public FrontCaquotLoadsViewModel() { }

        [InjectionConstructor]
        public FrontCaquotLoadsViewModel(IMessenger messenger) : base(messenger) { }
        /// <summary>
        /// Read through _wall each time, so it follows the wall currently in context.
        /// </summary>
        protected override ICaquotSoilLoads _caquotLoads => _wall.FrontSideProperties.CaquotLoads;
        public override string Location => LanguageProvider.Get("Front");
        protected override INaturalGroundLevel _groundlevel => _wall.FrontSideProperties.Soil.GroundLevel;
        protected override SideType SideType => SideType.FrontSide;
    }
}
