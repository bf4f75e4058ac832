/*
 * Both methods take a wall element and return nothing. Any effect of adding dead weight or
 * distributed loads therefore lands on that element or on the service itself.
 */
using Kernel.Dralelia.WallCase.ElementCalculation;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading
{
    public interface IDistributedLoadsService
    {
        void AddDeadWeightDistributedVerticalLoad(IWallElement wallElement);
        void AddDistributedLoadsOnThisWallElement(IWallElement wallElement);
    }
}
