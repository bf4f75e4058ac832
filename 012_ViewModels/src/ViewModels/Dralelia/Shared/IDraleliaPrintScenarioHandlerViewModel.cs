/*
 * Carries print settings for one scenario: a Print toggle, the head wall and anchor wall view
 * models to print, a note and description, and a read-only flag for whether the calculation has
 * finished.
 */
using Business.Dralelia.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    public interface IDraleliaPrintScenarioHandlerViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        bool Print { get; set; }
        IDraleliaScenario Scenario { get; }
        IDraleliaViewModel HeadWallDraleliaViewModelToPrint { get; set; }
        IDraleliaViewModel AnchorWallDraleliaViewModelToPrint { get; set; }
        string PrintingNote { get; set; }
        string Description { get; set; }
        bool CalculationFinished { get; }
    }
}
