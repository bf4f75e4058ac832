/*
 * Combines the Eurocode wall-case contract with the head-wall and anchor-wall case, and adds a
 * separate SLS result for the second wall.
 */
using Business.Dralelia.Interface;
using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.EurocodeMethod
{
    public interface IEurocodeHeadWallAndAnchorWallCase : IEurocodeMethodWallCase, IHeadWallAndAnchorWallCase
    {
        IDraleliaCaseResult SLSSecondWallResult { get; }
    }
}
