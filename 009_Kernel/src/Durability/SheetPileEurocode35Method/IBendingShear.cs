/*
 * Bending with shear check: comparisons on M and on V, whether M needs reducing, MvRd, Rho and a
 * display flag.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public interface IBendingShear : IDurabilityCheck, ICheck
	{
		bool ComparisonOnM { get; }
		bool ComparisonOnV { get; }
		bool MReductionNeeded { get; }
		double MvRd { get; }
		double Rho { get; }
		bool ShowComparisonOnM { get; }
	}
}
