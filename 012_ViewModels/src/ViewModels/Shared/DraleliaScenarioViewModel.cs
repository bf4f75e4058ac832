/*
 * Specializes the generic scenario-creation view model for the Dralelia module. The injected
 * constructor registers under the Dralelia token and makes the instance its own undo root.
 */
namespace ViewModels.ViewModels.Shared
{
    using Common.Enums;
    using GalaSoft.MvvmLight.Messaging;
    using ViewModels.Dralelia;
    using Unity;

    public class DraleliaScenarioViewModel : ScenarioViewModel<IDraleliaViewModel>
    {
        public DraleliaScenarioViewModel()
            : base()
        {
        }

        [InjectionConstructor]
        public DraleliaScenarioViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.Dralelia)
        {
            UndoRootValue = this;
        }
    }
}
