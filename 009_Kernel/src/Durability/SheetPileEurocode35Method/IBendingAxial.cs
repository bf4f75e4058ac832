/*
 * Combined bending and axial check reporting three criterion flags, K1, K2, K1NplRd, MNRd and a
 * display flag.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public interface IBendingAxial : IDurabilityCheck, ICheck
	{
		bool Criterion1 { get; }
		bool Criterion2 { get; }
		bool Criterion3 { get; }
		double K1 { get; }
		double K1NplRd { get; }
		double K2 { get; }
		double MNRd { get; }
		bool ShowComparisonOnM { get; }
	}
}
