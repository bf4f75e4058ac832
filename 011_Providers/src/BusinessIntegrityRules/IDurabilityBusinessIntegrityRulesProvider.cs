/*
 * Declares the integrity check for a durability scenario, which also receives the unit system in
 * use.
 */
using Business.Durability.Interface;
using Common.Enums;

namespace Providers.BusinessIntegrityRules
{
    public interface IDurabilityBusinessIntegrityRulesProvider
    {

        void CheckScenario(IDurabilityScenario scenario, UnitSystem unitSystem);
    }
}
