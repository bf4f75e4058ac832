/*
 * Builds the vertical stresses at one level, taking the water, top-level and Boussinesq
 * contributions into account.
 */
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface ISoilVerticalStressesService
    {
        /// <summary>
        /// Takes a starting and a final soil-layer index, and the water pressure both as a number
        /// and as the water-pressure service itself. It also takes the stress state at the element
        /// top, the Boussinesq horizontal stress items and a loading character for permanent loads.
        /// </summary>
        IVerticalStresses GetSoilVerticalStress(double level,
                                                int initialSoiLayer,
                                                int finalSoilLayer, 
                                                double waterPressure,
                                                IWaterPressureService waterPressureService,
                                                EnumElementLevel elementLevel,
                                                IStressesLevel topStressLevel,
                                                List<IPonderable> effectiveBoussinesqHorizontalStressItems,
                                                EnumLoadingCaracter permanentLoadingCaracter);
    }
}
