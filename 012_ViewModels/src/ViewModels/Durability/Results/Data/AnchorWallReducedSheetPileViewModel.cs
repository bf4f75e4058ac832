using Business;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Durability.Results.Data
{
    /// <summary>
    /// AnchorWallReducedSheetPileViewModel
    /// </summary>
    public class AnchorWallReducedSheetPileViewModel : ReducedSheetPileViewModel, IAnchorWallReducedSheetPileViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorWallReducedSheetPileViewModel"/> class.
        /// </summary>
        public AnchorWallReducedSheetPileViewModel()
            : base(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorWallReducedSheetPileViewModel"/> class.
        /// </summary>
        [InjectionConstructor]
        public AnchorWallReducedSheetPileViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// Gets the Wall.
        /// </summary>
        /// <value>
        /// The Wall.
        /// </value>
        protected override IWall _wall => _scenarioManager.CurrentScenario.AnchorWall;

        /// <summary>
        /// The anchor wall is always treated as EC3.
        /// </summary>
        public override bool IsAnchorCalculationMethodEC3 => true;
    }
}
