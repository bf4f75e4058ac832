/*
 * Sheet-pile check exposing a settable _fs, a bending moment capacity, and the allowable and
 * applied sigma.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileAsdMethod
{
	public interface ISheetPileAsdCheck : IDurabilityCheck, ICheck
	{
		double _fs { get; set; }
		double BendingMomentCapacity { get; }
		double SigmaAllowable { get; }
		double SigmaApplied { get; }
	}
}
