/*
 * Declares a view model that wraps an IGammaStandard with a display name, both exposed as
 * get-only.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    public interface IGammaStandardViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IGammaStandard GammaStandard { get; }

        string Name { get; }

    }
}
