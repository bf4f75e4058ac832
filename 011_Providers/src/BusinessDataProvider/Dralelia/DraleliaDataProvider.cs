#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Makes an empty Dralelia project; the scenarios are added by the caller.
    /// </summary>
    public class DraleliaDataProvider : DataProvider<IScenarioManager<IDraleliaScenario>>
    {
        public override IScenarioManager<IDraleliaScenario> Get()
        {
            return new DraleliaProject();
        }
    }
}
