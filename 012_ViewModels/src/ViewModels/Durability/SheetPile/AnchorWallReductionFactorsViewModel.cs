using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using Business.Shared.Interface;

namespace ViewModels.ViewModels.Durability.SheetPile
{
    /// <summary>
    /// View model for the durability:sheet pile:reduction factors:anchor wall module.
    /// </summary>
    public class AnchorWallReductionFactorsViewModel : ReductionFactorsViewModel, IAnchorWallReductionFactorsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorWallReductionFactorsViewModel"/> class.
        /// </summary>
        public AnchorWallReductionFactorsViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorWallReductionFactorsViewModel"/> class.
        /// </summary>
        /// <param name="reductionFactorTableViewModel">The reduction factor table view model.</param>
        /// <param name="messenger">The messenger used for communication.</param>
        [InjectionConstructor]
        public AnchorWallReductionFactorsViewModel(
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
                // Reduction factors here apply to the anchor wall of the current scenario.
                return _scenarioManager.CurrentScenario.AnchorWall;
            }
        }
    }
}
