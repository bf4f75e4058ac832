/*
 * Holds the collection of distributed-load rows for the wall. The generic list base creates one
 * child view model per model item through CreateChildViewModel and uses the wall as the container.
 */
using ViewModels.Shared;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Messages;

namespace ViewModels.ViewModels.Dralelia.Loads
{
    public class DistributedLoadsListViewModel : HandleListViewModel<IDistributedLoadsViewModel, IDraleliaViewModel, IDistributedLoads, IWall, IDraleliaScenario>,
        IDistributedLoadsListViewModel
    {
        public DistributedLoadsListViewModel() : base()
        {
        }

        public DistributedLoadsListViewModel(IMessenger messenger, IDataProvider dataProvider)
            : base(messenger, dataProvider, RegisterToken.All)
        {
        }

        /// <summary>
        /// The wall is the container the list base reads its items from.
        /// </summary>
        protected override IWall _modelContainer => _wall;

        public bool IsMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7;

        /// <summary>
        /// Each child shares this list's messenger and wraps one model item.
        /// </summary>
        protected override IDistributedLoadsViewModel CreateChildViewModel(IDistributedLoads model)
        {
            return new DistributedLoadsViewModel(Messenger, model);
        }

        public override void Update()
        {
            base.Update();
            // Raised after the base update so the Eurocode flag follows any change of calculation
            // method in the scenario.
            RaisePropertyChanged(nameof(IsMethodEurocode));
        }
    }
}
