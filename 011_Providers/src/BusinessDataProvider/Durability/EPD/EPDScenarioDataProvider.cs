/*
 * Supplies the default EPD scenario, calculated per tonne and retained per tonne. The wall
 * parameters are marked common, and the scenario is compared but not retained. The head wall and
 * real anchor wall parameters each come from a separate call to the EPD wall parameters provider.
 */
using Business.Durability.EPD;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.EPD
{
    public class EPDScenarioDataProvider : DataProvider<IEPDScenario>
    {
        public override IEPDScenario Get()
        {
            return new EPDScenario
            {
                AreWallParametersCommon = true,
                CalculationType = EPDCalculationType.PerTonne,
                RetainedCalculationType = EPDCalculationType.PerTonne,
                IsCompared = true,
                IsRetained = false,
                HeadWallParameters = DataHelper.GetInstance<IEPDWallParameters>().Get(),
                RealAnchorWallParameters = DataHelper.GetInstance<IEPDWallParameters>().Get()
            };
        }
    }
}
