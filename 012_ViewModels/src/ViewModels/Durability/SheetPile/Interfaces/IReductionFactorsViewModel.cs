/*
 * Declares the reduction factors view model: settable BetaB and BetaD text inputs beside read-only
 * method, sheet pile type and state flags.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IReductionFactorsViewModel : IHandleDataViewModel<IDurabilityScenario>, ICommonScenarioViewModel, IHandleValidationDialog
    {
        CalculationMethod CalculationMethod { get; }
        SheetPileType SheetPileType { get; }
        string BetaB { get; set; }
        string BetaD { get; set; }
        /// <summary>
        /// IsVisible and IsEnabled are separate get-only flags, so a panel can be shown while its
        /// inputs stay locked.
        /// </summary>
        bool IsVisible { get; }

        bool IsEnabled { get; }
    }
}
