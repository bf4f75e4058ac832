/*
 * A read-only pair made of a level and a distance.
 */
namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
	public interface IPoint
	{
		double Level { get; }

		double Distance { get; }
	}
}
