/*
 * Read-only results of a plate check on a settable sheet section. Computed limits come paired with
 * validity flags (BaMin and BaValid, HaMax and HaValid, TaMin and TaValid), alongside an overall
 * DimensionsValid flag and the Fed, FRdL1 and FRdL2 values.
 */
using Business.Durability.Anchor;
using Business.Shared;
using Business.Shared.Interface;

namespace Kernel.Durability.Anchoring.Shared.Interfaces
{
    public interface IPlateCheck : ICheck
    {
        IPlate Plate { get; }
        ISheetSection SheetSection { get; set; }
        double DPrime { get; }
        double D { get; }
        double BaMin { get; }
        bool BaValid { get; }
        bool HaValid { get; }
        double HaMax { get; }
        double TaMin { get; }
        bool TaValid { get; }
        bool DimensionsValid { get; }
        double Fed { get; }
        double FRdL1 { get; }
        double FRdL2 { get; }
    }
}
