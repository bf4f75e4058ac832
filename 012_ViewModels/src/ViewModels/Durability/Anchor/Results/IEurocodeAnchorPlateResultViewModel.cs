/*
 * Declares a read-only Eurocode plate result view model over an IDurabilityScenario. It exposes
 * the kernel IEurocodePlateCheck as a get-only Result, next to get-only strings for limits,
 * plastic values and forces.
 */
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    public interface IEurocodeAnchorPlateResultViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IEurocodePlateCheck Result { get; }

        string BaMin { get;  }
        string HaMax { get; }
        string TaMin { get; }
        string MMax { get; }
        string VMax { get; }

        string Mpl { get; }
        string Vpl { get; }

        string FrdM { get; }
        string FMVRd { get; }
        string FEd { get; }
    }
}
