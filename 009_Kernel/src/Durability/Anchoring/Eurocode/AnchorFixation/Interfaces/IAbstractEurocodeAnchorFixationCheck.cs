using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces
{
    /// <summary>
    /// This is the Eurocode fixation contract, with separate ULS and SLS results.
    /// </summary>
    public interface IAbstractEurocodeAnchorFixationCheck : IAbstractAnchorFixationCheck
    {
        double FtgRd { get; }
        double FtRd { get; }
        double Ftser { get; }
        double FttRd { get; }
        IGammaFactors GammaFactors { get; }
        bool SlsValid { get; }
        bool UlsValid { get; }
        double ReactionSLS { get; }
        double ReactionULS { get; }
        /// <summary>
        /// Tells whether the fixation is a bolt or an TORREVAN.
        /// </summary>
        bool IsBolt { get; } //bolt vs TORREVAN
    }
}
