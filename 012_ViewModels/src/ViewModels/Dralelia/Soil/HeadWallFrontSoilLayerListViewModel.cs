/*
 * Front soil list pointed at the current scenario's head wall instead of the default wall, with
 * head wall layer rows as children.
 */
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Unity;
using Business.Shared.Interface;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class HeadWallFrontSoilLayerListViewModel : FrontSoilLayerListViewModel, IHeadWallFrontSoilLayerListViewModel
    {
        public HeadWallFrontSoilLayerListViewModel() { }

        [InjectionConstructor]
        public HeadWallFrontSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }

        protected override ISoilLayerViewModel CreateChildViewModel(ISoilLayer soilLayer)
        {
            return new HeadWallSoilLayerViewModel(Messenger, soilLayer, _modelContainer, _side);
        }

        /// <summary>
        /// Evaluated on each access through the scenario manager, so it follows the current
        /// scenario.
        /// </summary>
        protected override IWall _wall => _scenarioManager.CurrentScenario.HeadWall;
    }
}
