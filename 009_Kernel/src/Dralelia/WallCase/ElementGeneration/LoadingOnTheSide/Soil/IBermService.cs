/*
 * Berm data for one side: the first and last soil-layer indexes inside the berm, the cumulated
 * vertical stress at a level, the maximum passive earth pressure between two levels, and an extra
 * Boussinesq load at a level.
 */
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
	public interface IBermService
	{
		ISideWallProperties SideWallProperties { get; }

		int FirstSoilLayerIndexInBerm { get; }

		int LastSoilLayerIndexInBerm { get; }

		IBoussinesqLoads AddAdditionalBoussinesqLoadAtThisLevel(double currentLevel);

		double GetCumulatedVerticalStress(double level);

		double GetMaximumPassiveEarthPressureBetweenTwoLevels(double bottomLevel, double topLevel);
	}
}
