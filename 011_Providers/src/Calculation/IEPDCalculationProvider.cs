/*
 * Declares the EPD calculations: a result for one wall, a synthesis built from the head wall and
 * anchor wall results, and a data check for one wall.
 */
using System.Collections.Generic;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.Calculation
{
    public interface IEPDCalculationProvider
    {
        IEPDWallResult CalculateWallEPD(IDurabilityScenario durabilityScenario, IEPDScenario scenario, IWall wall, IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters, UnitSystem system, List<string> errors, bool isHeadWall);

        List<IEPDResultSynthesis> GetWallSynthesis(IDurabilityScenario durabilityScenario, IEPDWallResult headWallResults, IEPDWallResult anchorWallResults);

        /// <summary>
        /// Takes the same wall inputs and error list as CalculateWallEPD, without the durability
        /// scenario and the unit system.
        /// </summary>
        bool CheckWallEPDData(IEPDScenario scenario, IWall wall, IEPDWallParameters wallParameters, IEPDWallParameters realWallParameters, List<string> errors, bool isHeadWall);
    }
}
