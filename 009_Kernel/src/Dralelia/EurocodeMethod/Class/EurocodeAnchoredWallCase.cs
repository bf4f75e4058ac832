/*
 * Specialises the single-support wall case for an anchored head wall, whose free earth support
 * equilibrium comes from the base class.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementGeneration;
using Business.Dralelia;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    public class EurocodeAnchoredWallCase : AbstractEurocodeSupportedWallCase, IEurocodeAnchoredWallCase
    {
        public EurocodeAnchoredWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength) : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
            // Moments are taken about the tie rods' head wall level when the project has both
            // walls, otherwise about the anchor's head wall level.
            if (draleliaScenario.IsProjectTypeHeadWallAndAnchorWall)
            {
                ReferenceLevelForMomentsCalculation = _draleliaScenario.TieRods.ZHeadWall;
            }
            else
            {
                ReferenceLevelForMomentsCalculation = _draleliaScenario.Anchor.ZHeadWall;
            }
        }
    }
}
