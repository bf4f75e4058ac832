/*
 * Summary sub-line for the head wall. It keeps all behaviour of the shared sub-line base and only
 * points the inherited _wall member at the scenario's HeadWall. Its model is the head wall's
 * result synthesis.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
   public class HeadWallDraleliaScenarioSynthesisSubLineViewModel : DraleliaScenarioSynthesisSubLineViewModel, IHeadWallDraleliaScenarioSynthesisSubLineViewModel
   {
      public HeadWallDraleliaScenarioSynthesisSubLineViewModel()
      {}

      [InjectionConstructor]
      public HeadWallDraleliaScenarioSynthesisSubLineViewModel(IMessenger messenger, IDraleliaScenario scenario, IDraleliaWallResultSynthesis model)
         : base(messenger, scenario, model)
      {}

      protected override IWall _wall => _scenario.HeadWall;
   }
}
