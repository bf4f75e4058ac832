/*
 * Specializes the bending plate view model for the Eurocode case. It adds no state or logic of its
 * own. The injection constructor hands every dependency, including the isBolt and isBackPlate
 * flags and the three interval validity calculators, to BendingPlateViewModel unchanged and in the
 * same order. The only behavior it changes is the override that reports the anchor calculation
 * method as EC35.
 */
using Application_.Calculators;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public class EurocodeBendingPlateViewModel : BendingPlateViewModel, IEurocodeBendingPlateViewModel
    {
        /// <summary>
        /// Leaves all dependencies unset and relies on the base class's parameterless constructor.
        /// </summary>
        public EurocodeBendingPlateViewModel()
        { }

        /// <summary>
        /// The argument order must match the base constructor exactly, because each value is
        /// forwarded by position.
        /// </summary>
        [InjectionConstructor]
        public EurocodeBendingPlateViewModel(IMessenger messenger,
                                        IPlate plate,
                                        IWallAnchorParameters wallParameters,
                                        IWall wall,
                                        IAnchorage anchorage,
                                        IAnchorFixationContext anchorContext,
                                        IAnchorCalculationProvider anchorProvider,
                                        bool isBolt,
                                        bool isBackPlate,
                                        ITaIntervalValidityCalculator taIntervalValidityCalculator,
                                        IHaIntervalValidityCalculator haIntervalValidityCalculator,
                                        IBaIntervalValidityCalculator baIntervalValidityCalculator) : base(messenger,
                                                                                                      plate,
                                                                                                      wallParameters,
                                                                                                      wall,
                                                                                                      anchorage,
                                                                                                      anchorContext,
                                                                                                      anchorProvider,
                                                                                                      isBolt,
                                                                                                      isBackPlate,
                                                                                                      taIntervalValidityCalculator,
                                                                                                      haIntervalValidityCalculator,
                                                                                                      baIntervalValidityCalculator)
        {

        }

        /// <summary>
        /// Always true for this subclass, whatever plate, wall or anchorage it is built with.
        /// </summary>
        public override bool IsAnchorCalculationMethodEc35 => true;
    }
}
