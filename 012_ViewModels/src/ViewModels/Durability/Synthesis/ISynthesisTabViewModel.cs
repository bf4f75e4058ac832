/*
 * Declares the synthesis tab view model. Its LoadScreen takes a list of durability scenarios,
 * unlike the summary tab's LoadScreen, which takes no arguments.
 */
using Business.Durability.Interface;
using System.Collections.Generic;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Synthesis
{
    public interface ISynthesisTabViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// Loads the screen.
        /// </summary>
        /// <param name="scenarios">The scenarios.</param>
        void LoadScreen(List<IDurabilityScenario> scenarios);
    }
}
