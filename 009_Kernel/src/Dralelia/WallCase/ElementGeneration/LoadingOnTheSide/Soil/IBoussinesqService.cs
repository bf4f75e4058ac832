/*
 * Gives the Boussinesq horizontal stress increments at a level as a list of weighted values, and
 * the cumulated vertical stress at a level.
 */
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface IBoussinesqService
    {
        List<IPonderable> GetBoussinesqDeltaHorizontalStresses(double level, EnumLoadingCaracter permanentLoadingCaracter);
        double GetCumulatedVerticalStress(double level);
    }
}
