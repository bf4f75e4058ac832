/*
 * Declares the summary tab view model, whose only member of its own is LoadScreen.
 */
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Summary
{
    public interface ISummaryTabViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        void LoadScreen();
    }
}
