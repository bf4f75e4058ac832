/*
 * Derives a weighted vertical pressure from horizontal stresses, using a layer index into the
 * supplied soil-layer list.
 */
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Business.Dralelia.Interface;
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface ISoilVerticalPressureService
    {
        IPonderable GetSoilVerticalPressure(IHorizontalStresses horizontalStresses, int soilLayerIndex, List<ISoilLayer> listSoilLayer);
    }
}
