/*
 * Declares the integrity checks for Dralelia projects and scenarios. Neither method returns a
 * value.
 */
using Business.Dralelia.Interface;

namespace Providers.BusinessIntegrityRules
{
    public interface IDraleliaBusinessIntegrityRulesProvider
    {

        /// <summary>
        /// Checks a Dralelia project.
        /// </summary>
        void CheckProject(IDraleliaProject project);

        /// <summary>
        /// Runs the check on a single Dralelia scenario.
        /// </summary>
        void CheckScenario(IDraleliaScenario scenario);
    }
}
