/*
 * A head-wall soil layer view model: it reuses the whole base soil-layer view model and differs
 * only in taking its wall from the current scenario's head wall.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class HeadWallSoilLayerViewModel : SoilLayerViewModel, IHeadWallSoilLayerViewModel
    {
        [InjectionConstructor]
        public HeadWallSoilLayerViewModel(IMessenger messenger, ISoilLayer soiLayer, ISoil soil, SideType side)
            : base(messenger, soiLayer, soil, side)
        {
        }

        /// <summary>
        /// Read again on every access, so the base members always see the head wall of whatever
        /// scenario is current at that moment.
        /// </summary>
        protected override IWall _wall => _scenarioManager.CurrentScenario.HeadWall;
    }
}
