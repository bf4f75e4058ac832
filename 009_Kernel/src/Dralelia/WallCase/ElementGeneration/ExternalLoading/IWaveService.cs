/*
 * Keeps the outgoing and incoming wave load lists, and gives the wave load at a given level on a
 * given side.
 */
using Business.Dralelia.Interface;
using System.Collections.Generic;
using Common.Enums;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading
{
    public interface IWaveService
    {
        List<IDistributedLoads> OutgoingWaveLoads { get; }
        List<IDistributedLoads> IncomingWaveLoads { get; }
        double GetWaveLoadAtThisLevel(double level, SideType side);
    }
}
