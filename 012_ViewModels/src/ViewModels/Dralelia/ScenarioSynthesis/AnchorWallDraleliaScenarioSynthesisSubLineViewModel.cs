/*
 * Summary sub-line for the anchor wall. It reuses the shared sub-line base as it is and only
 * points the inherited _wall member at the scenario's AnchorWall. The constructor passes it the
 * anchor wall's result synthesis as its model.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
   public class AnchorWallDraleliaScenarioSynthesisSubLineViewModel : DraleliaScenarioSynthesisSubLineViewModel, IAnchorWallDraleliaScenarioSynthesisSubLineViewModel
   {
      public AnchorWallDraleliaScenarioSynthesisSubLineViewModel()
      {}

      [InjectionConstructor]
      public AnchorWallDraleliaScenarioSynthesisSubLineViewModel(IMessenger messenger, IDraleliaScenario scenario, IDraleliaWallResultSynthesis model)
         : base(messenger, scenario, model)
      {}

      protected override IWall _wall => _scenario.AnchorWall;
   }
}
