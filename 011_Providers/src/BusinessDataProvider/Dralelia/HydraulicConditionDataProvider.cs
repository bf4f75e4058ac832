#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Starts with a phreatic condition, Zw at -10 and a single default pressure point.
    /// </summary>
    public class HydraulicConditionDataProvider : DataProvider<IHydraulicCondition>
    {
        public override IHydraulicCondition Get()
        {
            return new HydraulicCondition
            {
                Condition = HydraulicConditionType.Phreatic,
                Zw = -10,
                Pressures = { DataHelper.GetInstance<IPressure>().Get() }
            };
        }
    }
}
