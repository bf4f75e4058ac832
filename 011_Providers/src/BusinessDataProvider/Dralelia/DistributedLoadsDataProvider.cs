#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Both ends of the distributed load start at level 0 with the same DistributedLoadsQ default, so it
    /// begins as a uniform load.
    /// </summary>
    public class DistributedLoadsDataProvider : DataProvider<IDistributedLoads>
    {
        public override IDistributedLoads Get()
        {
            return new DistributedLoads
            {
                Type = SoilLoadsType.Permanent,
                Nature = LoadsNature.Unfavorable,
                Z = 0,
                Q1 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DistributedLoadsQ).DefaultValueDouble(UnitSystem.Metric),
                Alpha = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsAlpha).DefaultValueDouble(UnitSystem.Metric),
                Q2 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DistributedLoadsQ).DefaultValueDouble(UnitSystem.Metric),
                Z2 = 0
            };
        }
    }
}
