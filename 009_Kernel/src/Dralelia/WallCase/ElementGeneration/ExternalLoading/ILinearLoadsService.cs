/*
 * Adds the linear loads at one level to the level result it is given; the method returns nothing.
 */
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading
{
    public interface ILinearLoadsService
    {
        void AddLinearLoadsAtThisLevel(IDraleliaLevelResult levelResult);
    }
}
