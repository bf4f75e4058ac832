/*
 * A check on anchorage items for one sheet section. It holds the anchorage, wall anchor
 * parameters, gamma factors, the fixation context, the calculation method and a waling check.
 * Error messages are collected in a settable string list.
 */
using System.Collections.Generic;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.ASD.Interfaces;

namespace Kernel.Durability.Anchoring.Shared.Interfaces
{
    public interface IAbstractAnchorageItemsCheck : ICheck
    {
        ISheetSection SheetSection { get; set; }
        IWallAnchorParameters WallAnchorParameters { get; }
        IAnchorage Anchorage { get; set; }
        IGammaFactors GammaFactors { get; }
        IAnchorFixationContext AnchorFixationContext { get; set; }
        AnchorCalculationMethod AnchorCalculationMethod { get; }
        IWalingCheck WalingCheck { get; set; }
        List<string> Errors { get; set; }
    }
}
