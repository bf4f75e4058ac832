/*
 * Builds the default durability project, which shows the head wall. All four Is...Common flags are
 * set true: partial safety, reduction factors, service life and steel quantities.
 */
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    /// <summary>
    /// Default durability project, showing the head wall as loading a project does.
    /// </summary>
    public class DurabilityDataProvider : DataProvider<IScenarioManager<IDurabilityScenario>>
    {
        public override IScenarioManager<IDurabilityScenario> Get()
        {
            // The project is returned as its scenario manager interface, and no scenario is added
            // to it here.
            return new Business.Durability.DurabilityProject
            {
                WallDisplayType = WallDisplayType.HeadWall,
                IsPartialSafetyCommon = true,
                IsReductionFactorsCommon = true,
                IsServiceLifeCommon = true,
                IsSteelQuantitiesCommon = true
            };
        }
    }
}
