/*
 * A propped-wall wall case that takes all its behaviour from AbstractClassicalSupportedWallCase,
 * with a constructor that only forwards its arguments.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
   public class ClassicalProppedWallCase : AbstractClassicalSupportedWallCase, IClassicalProppedWallCase
   {
        #region Constructors

        public ClassicalProppedWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        { }

        #endregion
   }
}
