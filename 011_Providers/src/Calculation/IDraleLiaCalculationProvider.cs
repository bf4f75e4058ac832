/*
 * Declares a Dralelia calculation that writes errors into a list the caller supplies, can be
 * stopped, and exposes its outcome through ComputedResult.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;

namespace Providers.Calculation
{
    public interface IDraleliaCalculationProvider
    {
        #region Methods

        void Compute(IDraleliaScenario scenario, List<string> errors);

        void StopCalculation();

        #endregion

        #region Properties

        IDraleliaResult ComputedResult { get; }

        #endregion
    }
}
