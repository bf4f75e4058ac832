/*
 * Eurocode supported-wall case for a propped wall. It adds nothing to its base except the moment
 * reference level, which the constructor sets to the strut elevation.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementGeneration;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Common.Calculation;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    public class EurocodeProppedWallCase : AbstractEurocodeSupportedWallCase, IEurocodeProppedWallCase
    {
        public EurocodeProppedWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
            // Assigned after the base constructor has run, so this value replaces any reference
            // level set earlier.
            ReferenceLevelForMomentsCalculation = _draleliaScenario.Strut.Z;
        }
    }
}
