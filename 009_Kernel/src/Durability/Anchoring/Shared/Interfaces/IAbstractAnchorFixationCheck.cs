/*
 * Shared base for anchor fixation checks, extended by the ASD and Eurocode fixation contracts. It
 * exposes the section, anchorage, fixation context, axial ULS and SLS reactions per anchor, and a
 * writable Errors list.
 */
using System.Collections.Generic;
using Business.Durability.Anchor;
using Business.Shared;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Shared.Interfaces
{
	public interface IAbstractAnchorFixationCheck : IAnchorCheck
	{
		ISheetSection SheetSection { get; set; }
		IAnchorage Anchorage { get; }
		IAnchorFixationContext AnchorFixationContext { get; }
		double ReactionAxialUlsPerAnchor { get; }
		double ReactionAxialSlsPerAnchor { get; }
		List<string> Errors { get; set; }
	}
}
