using Business.Durability.Anchor;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    /// <summary>
    /// Swivel class
    /// </summary>
    /// <seealso cref="Business.Durability.Anchor.ISwivel" />
    public class EurocodeSwivelViewModel : SwivelViewModel, IEurocodeSwivelViewModel
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="EurocodeSwivelViewModel" /> class.
        /// </summary>
        public EurocodeSwivelViewModel()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="EurocodeSwivelViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="anchorContext">The anchor.</param>
        /// <param name="wallParameters">The wall parameters.</param>
        /// <param name="wall">The wall.</param>
        /// <param name="anchorProvider">The anchor provider.</param>
        /// <param name="isAnchorWall">if set to <c>true</c> [is anchor wall].</param>
        [InjectionConstructor]
        public EurocodeSwivelViewModel(IMessenger messenger, ISwivel swivel, IPlate plate,
           IWallAnchorParameters wallParameters, Business.Shared.Interface.IWall wall, IAnchorage anchorage,
           IAnchorFixationContext anchorContext, IAnchorCalculationProvider anchorProvider, bool isAnchorWall) :
            base(messenger, swivel, plate, wallParameters, wall, anchorage, anchorContext, anchorProvider, isAnchorWall)
        {
        }

        /// <summary>
        /// Sets the anchor calculation method to EC35, so the bolt shear check
        /// is the same as for the other methods.
        /// </summary>
        public override bool IsAnchorCalculationMethodEc35 => true;
    }
}
