/*
 * Gives the weighted water pressure at a level, using a layer index into the supplied list, the
 * element's top or bottom, and a loading character. IsThereWaterAtThisLevel answers a yes or no
 * question about a level.
 */
using Business.Dralelia.Interface;
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface IWaterPressureService
    {
        IPonderable GetWaterPressure(double level,
                                     int soilLayerIndex, 
                                     List<ISoilLayer> listSoilLayers,
                                     EnumElementLevel elementLevel,
                                     EnumLoadingCaracter waterLoadingCaracter);

        bool IsThereWaterAtThisLevel(double level);
    }
}
