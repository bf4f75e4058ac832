/*
 * A wall case that also reports a result for a second wall.
 */
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.WallCase
{
    public interface IHeadWallAndAnchorWallCase : IAbstractWallCase
    {
        IDraleliaCaseResult SecondWallResult { get; }
    }
}
