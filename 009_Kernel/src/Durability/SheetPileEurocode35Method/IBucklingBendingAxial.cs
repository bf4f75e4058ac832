/*
 * Buckling with bending and axial check: three criterion flags, a comparison on N with its
 * quotient, NcrProduct, both sides of criterion 3, and flags for which criterion parts are shown.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
	public interface IBucklingBendingAxial : IDurabilityCheck, ICheck
	{
		bool ComparisonOnN { get; }
		bool Criterion1 { get; }
		bool Criterion2 { get; }
		bool Criterion3 { get; }
		double Criterion3LeftSide { get; }
		double Criterion3RightSide { get; }
		double QuotientOnN { get; }
		double NcrProduct { get; }
		bool ShowCriterion2 { get; }
		bool ShowCriterion3 { get; }
		bool ShowCriterion3NEd { get; }
		bool ShowCriterion3MEd { get; }
		bool ShowCriterion3Full { get; }
	}
}
