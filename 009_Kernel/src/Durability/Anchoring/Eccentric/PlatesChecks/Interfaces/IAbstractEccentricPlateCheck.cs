/*
 * Contract for an eccentric plate check. It exposes the width Ba and thickness Ta limits with
 * their pass flags, the FMVRd and FRdl resistances, the punching and resistance flags, X, the
 * gamma factors, and the swivel check that goes with the plate.
 * EccentricPlateAnchorCheckWithEurocodeData reads X, TaMinValue1, BaMaxValue and GammaFactors when
 * suggesting dimensions.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eccentric.SwivelPlateChecks;
using Kernel.Durability.Anchoring.Shared.Interfaces;


namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces
{
    public interface IAbstractEccentricPlateCheck : IPlateCheck
    {
        IWallAnchorParameters WallAnchorParameters { get; }
        bool BaMoreThanMinValue { get; }
        bool BaLessThanMaxValue { get; }
        double BaMaxValue { get; }
        EnumCasePlate Case { get; }
        double FMVRd { get; }
        double FRdl { get; }
        IGammaFactors GammaFactors { get; }
        bool PlatePunchingValidCondition1 { get; }
        bool PlateResistanceValid { get; }
        double TaMinValue1 { get; }
        double TaMinValue2 { get; }
        double TaMinValue3 { get; }
        bool TaMoreThanMinValue1 { get; }
        bool TaMoreThanMinValue2 { get; }
        bool TaMoreThanMinValue3 { get; }
        double X { get; }
        IEccentricSwivelCheck EccentricSwivelCheck { get; }
    }
}
