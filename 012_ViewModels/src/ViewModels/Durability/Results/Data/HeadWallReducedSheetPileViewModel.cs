using Business;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Durability.Results.Data
{
    /// <summary>
    /// HeadWallReducedSheetPileViewModel
    /// </summary>
    public class HeadWallReducedSheetPileViewModel : ReducedSheetPileViewModel, IHeadWallReducedSheetPileViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeadWallReducedSheetPileViewModel"/> class.
        /// </summary>
        public HeadWallReducedSheetPileViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HeadWallReducedSheetPileViewModel"/> class.
        /// </summary>
        [InjectionConstructor]
        public HeadWallReducedSheetPileViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// Gets the Wall.
        /// </summary>
        /// <value>
        /// The Wall.
        /// </value>
        protected override IWall _wall => _scenarioManager.CurrentScenario.HeadWall;
    }
}
