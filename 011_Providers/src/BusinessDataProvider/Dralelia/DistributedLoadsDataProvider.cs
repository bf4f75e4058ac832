#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Both ends of the distributed load start at level 0 with the same DistributedQ default, so it
    /// begins as a uniform load.
    /// </summary>
    public class DistributedLoadsDataProvider : DataProvider<IDistributedLoads>
    {
        public override IDistributedLoads Get()
        {
            return new DistributedLoads
            {
                Type = SoilLoadsType.BackSoilLoad,
                Nature = LoadsNature.Static,
                Z = 0,
                Q1 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DistributedQ).DefaultValueDouble(UnitSystem.Default),
                Alpha = DataHelper.SheetPileProvider.GetValidationData(DataValueType.AlphaLoadsOrWave).DefaultValueDouble(UnitSystem.Default),
                Q2 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DistributedQ).DefaultValueDouble(UnitSystem.Default),
                Z2 = 0
            };
        }
    }
}
