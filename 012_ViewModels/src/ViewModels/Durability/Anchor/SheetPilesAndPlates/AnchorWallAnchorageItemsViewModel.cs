/*
 * Specialises the shared anchorage items view model for the anchor wall. The Unity constructor
 * takes the anchor-wall-specific loads, reduction factors, reduced sheet pile and picker view
 * models and passes them to the base unchanged. The _wall override points the inherited corrosion
 * and sync logic at the current scenario's AnchorWall.
 */
using GalaSoft.MvvmLight.Messaging;

using Common.Language;

using Business;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;
using Business.Interfaces;
using Business.Durability.Interface;
using ViewModels.Messages.Durability;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.Results.Data;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public class AnchorWallAnchorageItemsViewModel : AnchorageItemsViewModel, IAnchorWallAnchorageItemsViewModel
    {
        /// <summary>
        /// Chains to the base parameterless constructor, which passes a null messenger and leaves
        /// every child view model null.
        /// </summary>
        public AnchorWallAnchorageItemsViewModel()
        {

        }

        [InjectionConstructor]
        public AnchorWallAnchorageItemsViewModel(IMessenger messenger, IAnchorWallLoadsViewModel loadsViewModel,
            IAnchorWallReductionFactorsViewModel reductionFactors, IAnchorWallReducedSheetPileViewModel sheetPile, 
            IAnchorWallSheetPilePickerViewModel sheetPilePicker, IDurabilityCalculationProvider durabilityProvider)
            : base(messenger, loadsViewModel, reductionFactors, sheetPile, sheetPilePicker, durabilityProvider)
        {

        }

        /// <summary>
        /// Read again on every access, so it follows whichever scenario the manager currently
        /// holds.
        /// </summary>
        protected override IWall _wall => _scenarioManager.CurrentScenario.AnchorWall;      
    }
}
