/*
 * Specializes the generic scenario-creation view model for the Durability module. The injected
 * constructor registers under the Durability token and makes the instance its own undo root for
 * undo tracking.
 */
namespace ViewModels.ViewModels.Shared
{
    using Common.Enums;
    using GalaSoft.MvvmLight.Messaging;
    using ViewModels.Durability;
    using Unity;

    public class DurabilityScenarioViewModel : ScenarioViewModel<IDurabilityViewModel>
    {
        public DurabilityScenarioViewModel()
            : base()
        {
        }

        [InjectionConstructor]
        public DurabilityScenarioViewModel(IMessenger messenger)
            : base(messenger, RegisterToken.Durability)
        {
            UndoRootValue = this;
        }
    }
}
