using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Classical-method case with a head wall and an anchor wall.
    /// </summary>
    public interface IClassicalHeadWallAndAnchorWallCase : IAbstractClassicalMethodWallCase, IHeadWallAndAnchorWallCase
    {
    }
}
