/*
 * Common shape of a wall case: the wall, its element generator, its element list, its overall
 * result and a call that computes equilibrium. StopCalculation, Error and SupportLevel can be set
 * from outside.
 */
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementGeneration;
using System.Collections.Generic;
using Common.Enums;

namespace Kernel.Dralelia.WallCase
{
    public interface IAbstractWallCase
    {
        bool StopCalculation { get; set; }
        IWall Wall { get; }
        IGenerator StressGenerator { get; }
        List<IWallElement> WallElementItems { get; }
        IDraleliaCaseResult WallResult { get; }
        void CalculateEquilibrium();
		DraleliaKernelErrorType Error { get; set; }

		double SupportLevel { get; set; }
    }
}
