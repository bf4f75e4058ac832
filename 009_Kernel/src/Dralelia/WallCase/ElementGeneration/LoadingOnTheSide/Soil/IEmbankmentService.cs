/*
 * Gives the extra vertical stress at a level, and one total vertical-stress increment.
 */
namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil
{
    public interface IEmbankmentService
    {
        double GetAdditionalVerticalStressAtThisLevel(double level);
        double GetTotalDeltaVerticalStress();
    }
}
