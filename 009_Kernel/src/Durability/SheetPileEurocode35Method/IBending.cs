/*
 * Bending check exposing McRd and a settable EC35 design section.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
	public interface IBending : IDurabilityCheck, ICheck
	{
		double McRd { get; }
		DesignSheetSectionEC35 SteelSectionEC35 { get; set; }
	}
}
