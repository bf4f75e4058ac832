/*
 * Per-wall anchoring inputs: corrosion and Ks values, a waling context, loads, and the Eurocode
 * and eccentric cases. Swivel.Refresh reads EurocodeCase.Case to choose a grade list.
 */
using Business.Durability.Interface;

namespace Business.Durability.Anchor
{
    public interface IWallAnchorParameters
    {
        IWallAnchorParameters CopyFrom();

        double SheetPileCorrosion { get; set; }

        double Ks { get; set; }

        IWalingContext WalingContext { get; set; }

        ILoads Load { get; set; }

        IEurocodeAnchorCase EurocodeCase { get; set; }

        IEccentricAnchorCase EccentricCase { get; set; }
    }
}
