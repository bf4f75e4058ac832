/*
 * Bending, shear and axial check. It gives the reduced values FyRed, McRdRed, MNRdRed and
 * NplRdRed, a FyReductionNeeded flag, Rho, and flags for which lines to show.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
	public interface IBendingShearAxial : IDurabilityCheck, ICheck
	{
		double FyRed { get; }
		bool FyReductionNeeded { get; }
		double McRdRed { get; }
		double MNRdRed { get; }
		double NplRdRed { get; }
		double Rho { get; }
		bool ShowLine1 { get; }
		bool ShowLine2 { get; }
		bool ShowLine3 { get; }
		bool ShowLine4 { get; }
		bool ShowThisCheck { get; }
	}
}
