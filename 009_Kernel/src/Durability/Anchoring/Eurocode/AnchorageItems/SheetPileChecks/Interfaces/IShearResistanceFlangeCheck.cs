/*
 * Flange shear check contract. Fed and Plate are writable inputs, RVfRd is a method rather than a
 * property, and Valid is a flag.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces
{
    public interface IShearResistanceFlangeCheck
    {
        double Fed { get; set; }
        IGammaFactors GammaFactors { get; }
        IPlate Plate { get; set; }
        double RVfRd();
        ISheetSection SheetSection { get; }
        bool Valid { get; }
    }
}
