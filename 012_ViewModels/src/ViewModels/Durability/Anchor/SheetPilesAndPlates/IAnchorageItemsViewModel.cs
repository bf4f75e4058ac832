/*
 * Declares the input contract for anchorage items over an IDurabilityScenario. Loads, the reduced
 * sheet pile, the picker and reduction factors are all settable child view models, and BetaB is a
 * settable string.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Results.Data;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public interface IAnchorageItemsViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// The two corrode methods take raw doubles rather than strings and return void. One is
        /// keyed by a z value and the other by a corrosion value.
        /// </summary>
        void CorrodeSheetPileByZ(double z);
        void CorrodeSheetPileByCorrosion(double corrosion);

        ILoadsViewModel Loads { get; set; }

        IReducedSheetPileViewModel SheetPile { get; set; }

        ISheetPilePickerViewModel<IDurabilityViewModel> SheetPilePicker { get; set; }

        IReductionFactorsViewModel ReductionFactors { get; set; }

        string BetaB { get; set; }
    }
}
