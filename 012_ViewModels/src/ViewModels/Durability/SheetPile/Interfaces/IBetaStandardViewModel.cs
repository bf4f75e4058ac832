/*
 * Declares a view model that wraps a BetaStandard with a display name, both exposed as get-only.
 */
using Business.Durability;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IBetaStandardViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        BetaStandard BetaStandard { get; }

        string Name { get; }
    }
}
