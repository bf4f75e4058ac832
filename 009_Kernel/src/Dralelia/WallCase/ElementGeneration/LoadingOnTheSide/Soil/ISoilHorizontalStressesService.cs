/*
 * Computes the geostatic part of the horizontal effective stress at a level, returned as a
 * weighted value.
 */
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Business.Dralelia.Interface;
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface ISoilHorizontalStressesService
    {
        /// <summary>
        /// The call needs the vertical stresses already found at this level. It also takes the
        /// current and top levels, whether this is an element's top or bottom, a layer index into
        /// the supplied layer list, and a loading character for permanent loads.
        /// </summary>
        IPonderable GetSoilHorizontalEffectiveGeostaticStresses(EnumElementLevel elementLevel,
                                                                double currentLevel,
                                                                double topLevel,
                                                                IVerticalStresses verticalStresses,
                                                                int soilLayerIndex,
                                                                List<ISoilLayer> listSoilLayers,
                                                                EnumLoadingCaracter permanentLoadingCaracter);
    }
}
