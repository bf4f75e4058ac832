using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Business.Shared.Interface;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    /// <summary>
    /// View model for the durability:sheet pile:reduction factors:head wall module.
    /// </summary>
    public class HeadWallReductionFactorsViewModel : ReductionFactorsViewModel, IHeadWallReductionFactorsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeadWallReductionFactorsViewModel"/> class.
        /// </summary>
        public HeadWallReductionFactorsViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeadWallReductionFactorsViewModel"/> class.
        /// </summary>
        /// <param name="reductionFactorTableViewModel">The reduction factor table view model.</param>
        /// <param name="messenger">The messenger used for communication.</param>
        [InjectionConstructor]
        public HeadWallReductionFactorsViewModel(
           IReductionFactorTableViewModel reductionFactorTableViewModel,
            IMessenger messenger)
            : base(reductionFactorTableViewModel, messenger)
        {
        }

        /// <summary> Gets the wall. </summary>
        protected override IWall _wall
        {
            get
            {
                // Reduction factors here apply to the head wall of the current scenario.
                return _scenarioManager.CurrentScenario.HeadWall;
            }
        }
    }
}
