/*
 * Returns the vertical stress at one level for a given loading character.
 */
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface ICaquotService
	{
		double GetVerticalStressAtThisLevel(double level, EnumLoadingCaracter permanentLoadingCaracter);
	}
}
