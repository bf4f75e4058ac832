/*
 * Gathers the linear, distributed and wave load services. It also builds a wall's dead weight for
 * a result case from a localized weight, which GetLocalizedWeight can supply. Finally, it picks
 * the seismic conditions for a case and derives a correction factor from them.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading
{
    public interface IExternalLoadsService
    {
        ILinearLoadsService LinearLoadsService { get; }
        IDistributedLoadsService DistributedLoadsService { get; }
        IWaveService WaveService { get; }
        IDistributedLoads GetDeadWeight(IWall wall, DraleliaResultCase resultCase, double localizedWeight);
        ISeismicConditions GetCurrentSeismicConditions(ISeismicConditions seismicConditions, DraleliaResultCase resultCase);
        double CorrectionFactor(ISeismicConditions currentSeismicConditions);
        double GetLocalizedWeight(IWall wall);
    }
}
