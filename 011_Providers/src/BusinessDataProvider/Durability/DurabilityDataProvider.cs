using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    /// <summary>
    /// Default durability project, with walls shown for every scenario.
    /// </summary>
    public class DurabilityDataProvider : DataProvider<IScenarioManager<IDurabilityScenario>>
    {
        public override IScenarioManager<IDurabilityScenario> Get()
        {
            // Partial safety, reduction factors, service life and steel quantities all start
            // shared across scenarios.
            return new Business.Durability.DurabilityProject
            {
                WallDisplayType = WallDisplayType.Both,
                IsPartialSafetyCommon = true,
                IsReductionFactorsCommon = true,
                IsServiceLifeCommon = true,
                IsSteelQuantitiesCommon = true
            };
        }
    }
}
