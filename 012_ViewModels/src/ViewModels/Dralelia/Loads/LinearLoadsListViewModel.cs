/*
 * List of linear-load rows on the wall. The generic list base gets items from the wall and builds
 * a LinearLoadsViewModel for each one. The list also exposes whether the scenario uses Eurocode 7.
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
    public class LinearLoadsListViewModel : HandleListViewModel<ILinearLoadsViewModel, IDraleliaViewModel, ILinearLoads, IWall, IDraleliaScenario>,
        ILinearLoadsListViewModel
    {
        public LinearLoadsListViewModel() : base()
        {
        }

        [InjectionConstructor]
        public LinearLoadsListViewModel(IMessenger messenger, IDataProvider dataProvider) 
            : base(messenger, dataProvider, RegisterToken.All)
        {
        }

        /// <summary>
        /// The wall is the container for the listed linear loads.
        /// </summary>
        protected override IWall _modelContainer => _wall;

        public bool IsMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7;

        /// <summary>
        /// Each row gets this list's messenger and its own model item.
        /// </summary>
        protected override ILinearLoadsViewModel CreateChildViewModel(ILinearLoads model)
        {
            return new LinearLoadsViewModel(Messenger, model);
        }

        public override void Update()
        {
            base.Update();
            // Raised after the base update so the Eurocode flag follows the scenario's current
            // calculation method.
            RaisePropertyChanged(nameof(IsMethodEurocode));
        }
    }
}
