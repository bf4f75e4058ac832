/*
 * Declares a view model for the shear resistance to local transverse force result. It holds the
 * kernel check as a settable Result and exposes nine get-only strings, ending with Fed.
 */
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IShearResistanceToLocalForceResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IShearResistanceToLocalTransverseForceCheck Result { get; set; }
        string Epsilon { get; }
        string Rp0 { get; }
        string Rcr { get; }
        string Lambda { get; }
        string Xi { get; }
        string RpRd { get; }
        string ReRd { get; }
        string RcRd { get; }
        string Fed { get; }
    }
}
