/*
 * Contract for checking another sheet-pile section. It exposes the loads and beta factor there, W,
 * Fy, Gamma0, and the design moment beside its resistance.
 */
using Business.Durability.Interface;
using Business.Shared;

namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces
{
    public interface IEccentricSheetPileAtSomePointCheck :ICheck
    {
        ILoads LoadsAtSomePoints { get; }
        double BetaEcAtSomePoint { get; }
        double Fy { get; }
        double Gamma0 { get; }
        double McRdAtSomeSection { get; }
        double MEdAtSomeSection { get; }
        double W { get; }
    }
}
