/*
 * Declares a shear resistance of flange result view model that wraps a settable kernel check. It
 * shows two get-only strings, RvfRd and Fed.
 */
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IShearResistanceOfFlangeResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IShearResistanceFlangeCheck Result { get; set; }
        string RvfRd { get; }
        string Fed { get; }
    }
}
