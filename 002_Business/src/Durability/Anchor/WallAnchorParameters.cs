/*
 * Gathers one wall's anchoring inputs: Ks, sheet pile corrosion, loads, a Eurocode case, an
 * eccentric case and the waling context. New instances start at Case74, so N is 2, and at CASE_A.
 * CopyFrom copies each part through its own CopyFrom. The cases and the waling context are copied
 * null-safe, and the eccentric copy resets N to 1.
 */
using Business.Durability.Interface;
using Business.Shared;

namespace Business.Durability.Anchor
{
    public class WallAnchorParameters : IWallAnchorParameters
    {
        public double Ks { get; set; }

        public double SheetPileCorrosion { get; set; }

        public ILoads Load { get; set; } = new Loads();

        public IEurocodeAnchorCase EurocodeCase { get; set; } = new EurocodeAnchorCase(EnumEurocodeAnchoringCase.Case74);

        public IEccentricAnchorCase EccentricCase { get; set; } = new EccentricAnchorCase(Common.Enums.AnchorEccentricCaseType.CASE_A);

        public IWalingContext WalingContext { get; set; } = new WalingContext();

        public IWallAnchorParameters CopyFrom() {
            return new WallAnchorParameters() { 
                Ks = this.Ks,
                SheetPileCorrosion = this.SheetPileCorrosion,
                Load = Load.CopyFrom(),
                EurocodeCase = EurocodeCase?.CopyFrom(),
                EccentricCase = EccentricCase?.CopyFrom(),
                WalingContext = WalingContext?.CopyFrom()
            };
        }

    }
}
