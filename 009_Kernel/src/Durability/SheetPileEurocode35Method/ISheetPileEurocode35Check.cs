/*
 * Aggregates the EC35 sheet-pile checks: bending, bending with axial, bending with shear, all
 * three combined, buckling, and web shear buckling. It also has a BucklingRequested flag, a
 * settable design section, and FyRed with its reduction flag.
 */
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.SheetPileEurocode35Method
{
	public interface ISheetPileEurocode35Check : IDurabilityCheck, ICheck
	{
		IBending Bending { get; }
		IBendingAxial BendingAxial { get; }
		IBendingShear BendingShear { get; }
		IBendingShearAxial BendingShearAxial { get; }
		IBucklingBendingAxial BucklingBendingAxial { get; }
		bool BucklingRequested { get; }
		DesignSheetSectionEC35 DesignSheetSectionEC35 { get; set; }
		double FyRed { get; }
		bool FyReductionNeeded { get; }
		IWebShearBuckling WebShearBuckling { get; }
	}
}
