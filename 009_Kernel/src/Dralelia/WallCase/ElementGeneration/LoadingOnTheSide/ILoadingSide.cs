/*
 * Represents one side of the wall: its side properties, the soil layer or layer index found at a
 * level, and the stress state at a level.
 */
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Business.Dralelia.Interface;
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide
{
    public interface ILoadingSide
    {
        /// <summary>
        /// Takes the element level twice (as enumElement and as elementLevel), plus the current and
        /// top levels and the top stress state. It also takes the current layer index, flags to
        /// include soil and water pressure, and one loading character that applies to both soil and
        /// water.
        /// </summary>
        IStressesLevel GetStressesLevel(EnumElementLevel enumElement,
                                        double currentLevel,
                                        double topLevel,
                                        int currentSoilLayer,
                                        EnumElementLevel elementLevel,
                                        IStressesLevel topStressLevel,
                                        bool includeSoil,
                                        bool includeWaterPressure,
                                        EnumLoadingCaracter soilAndWaterLoadingCaracter);
        ISoilLayer GetSoilLayer(double level);
        int GetSoilLayerNumber(double level);
        ISideWallProperties SideWallProperties { get; }
    }
}
