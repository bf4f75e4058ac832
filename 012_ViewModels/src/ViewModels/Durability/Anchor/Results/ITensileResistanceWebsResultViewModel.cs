/*
 * Declares a tensile resistance of webs result view model. It wraps a settable kernel
 * ITensileResistanceWebsCheck and shows RtwRd and Fed as get-only strings.
 */
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface ITensileResistanceWebsResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ITensileResistanceWebsCheck Result { get; set; }
        string RtwRd { get; }
        string Fed { get; }
    }
}
