/*
 * Declares a view model with two settable length texts, WLength and SSPLength.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface ISteelQuantitiesViewModel : IHandleDataViewModel<IDurabilityScenario>, ICommonScenarioViewModel, IHandleValidationDialog
    {
        string WLength { get; set; }
        string SSPLength { get; set; }
    }
}
