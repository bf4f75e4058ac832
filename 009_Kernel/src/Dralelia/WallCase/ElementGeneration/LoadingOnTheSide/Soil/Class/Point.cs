/*
 * Holds a level and the horizontal distance still left to cover, as returned by
 * EmbankmentService's diffusion step.
 */
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    public class Point : IPoint
    {
        public Point(double level, double distance)
        {
            Level = level;
            Distance = distance;
        }

        public double Level { get; }
        public double Distance { get; }
    }
}
