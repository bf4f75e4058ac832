/*
 * Swivel plate contract for eccentric anchorages, returned by
 * IAbstractEccentricPlateCheck.EccentricSwivelCheck. Width Bsp and height Hsp each have min and
 * max limits, two comparison flags and an overall flag. Thickness Tsp has a minimum and a flag.
 * The FRdl1, FRdl2, FRdl and FlocRd resistances sit beside Fed, and the Swivel itself is writable.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eccentric.SwivelPlateChecks
{
    public interface IEccentricSwivelCheck :ISwivelCheck
    {
        double BspMaxValue { get; }
        double BspMinValue { get; }
        bool BspLessThanMaxValue { get; }
        bool BspMoreThanMinValue { get; }
        bool BspValid { get; }
        double C { get; }
        bool DimensionsValid { get; }
        double Dloc { get; }
        double Fed { get; }
        double FlocRd { get; }
        double FRdl { get; }
        double FRdl1 { get; }
        double FRdl2 { get; }
        IGammaFactors GammaFactors { get; }
        double HspMaxValue { get; }
        double HspMinValue { get; }
        bool HspLessThanMaxValue { get; }
        bool HspMoreThanMinValue { get; }
        bool HspValid { get; }
        int N { get; }
        IPlate Plate { get; }
        bool PunchingBodyValid { get; }
        bool PunchingSemiRoundPartValid { get; }
        ISwivel Swivel { get; set; }
        double TspMinValue { get; }
        bool TspValid { get; }
    }
}
