/*
 * Declares a view model holding one settable CalculationMethod value for a durability scenario.
 */
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IDesignApproachViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        CalculationMethod CalculationMethod { get; set; }
    }
}
