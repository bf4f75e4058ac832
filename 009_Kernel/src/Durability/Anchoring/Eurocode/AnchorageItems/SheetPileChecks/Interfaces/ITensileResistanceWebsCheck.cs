/*
 * Web tension check contract: a writable Fed, read-only plate, section and gamma factors, the
 * RtwRd resistance and a Valid flag.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces
{
    public interface ITensileResistanceWebsCheck
    {
        double Fed { get; set; }
        IGammaFactors GammaFactors { get; }
        IPlate Plate { get; }
        double RtwRd { get; }
        ISheetSection SheetSection { get; }
        bool Valid { get; }
    }
}
