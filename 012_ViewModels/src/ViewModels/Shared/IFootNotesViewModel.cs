/*
 * Generic footer contract for any class-type scenario implementing IScenario: read-only texts plus
 * settable progress and error state.
 */
using Business.Shared;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Shared
{
    public interface IFootNotesViewModel<TScenario> : IHandleDataViewModel<TScenario>
        where TScenario : class, IScenario
    {
        string Behavior { get; }
        string Warning { get; }
        string Description { get; }
        bool ShowProgressBar { get; set; }
        bool HasErrors { get; set; }
        string CalculationErrors { get; set; }
    }
}
