/*
 * Declares sheet pile filter settings: three text thresholds, each paired with an on/off flag,
 * plus a flag for valid sheet piles.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IFilterSheetPileViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// FilterTf, FilterTw and FilterLy match FilterOnTf, FilterOnTw and FilterOnLy by suffix.
        /// </summary>
        string FilterTf { get; set; }
        string FilterTw { get; set; }
        string FilterLy { get; set; }
        bool FilterOnTf { get; set; }
        bool FilterOnTw { get; set; }
        bool FilterOnLy { get; set; }
        bool FilterOnValidSheetPiles { get; set; }
    }
}
