/*
 * Base for classical-method wall cases. It passes every constructor argument unchanged to
 * AbstractWallCase and overrides PartialFactors so that each read calls GetUnitPartialFactors
 * instead of returning a stored value.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
    public abstract class AbstractClassicalMethodWallCase : AbstractWallCase, IAbstractClassicalMethodWallCase
    {
        public AbstractClassicalMethodWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength) : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
        }
        public override IDraleliaFactors PartialFactors
        {
            get
            {
                return GetUnitPartialFactors();
            }
        }
    }
}
