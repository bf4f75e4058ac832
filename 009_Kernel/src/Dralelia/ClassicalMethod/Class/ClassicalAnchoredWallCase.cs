/*
 * Anchored-wall case of the classical method: it adds no behaviour of its own and hands every
 * constructor argument to the supported-wall base, whose free or fixed earth-support equilibrium
 * does the calculation.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
    public class ClassicalAnchoredWallCase
        : AbstractClassicalSupportedWallCase
          , IClassicalAnchoredWallCase
    {
        #region Constructor

        public ClassicalAnchoredWallCase(IDraleliaScenario draleliaScenario,
                                         IWall wall,
                                         DraleliaResultCase resultCase,
                                         WallDisplayType wallType,
                                         double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
        }

        #endregion
    }
}
