/*
 * Eurocode swivel check contract, returned by IAnchorEurocodeAnchorageItemsCheck.SwivelCheck. Each
 * dimension comes as a value, a limit and a flag: Bsp and Hsp with maxima, Dsg and Tsp with
 * minima. Fed sits beside the FRDL1, FRDL2 and Floc resistances, each with its own flag.
 */
using Business.Durability.Anchor;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SwivelPlateChecks.Interfaces
{
    public interface IEurocodeSwivelCheck :ISwivelCheck
    {
        double Bsp { get; }
        double BspMax { get; }
        bool BspValid { get; }
        double Hsp { get; }
        double HspMax { get; }
        bool HspValid { get; }
        double Dsg { get; }
        double DsgMin { get; }
        bool DsgValid { get; }
        double Tsp { get; }
        double TspMin { get; }
        bool TspValid { get; }
        double Fed { get; }
        double FRDL1 { get; }
        bool FRDL1Valid { get; }
        double FRDL2 { get; }
        bool FRDL2Valid { get; }
        double Floc { get; }
        bool FlocValid { get; }
    }
}
