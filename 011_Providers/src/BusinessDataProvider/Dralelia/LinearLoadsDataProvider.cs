#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// A static back-side linear load at level 0; Alpha shares the AlphaLoadsOrWave default.
    /// </summary>
    public class LinearLoadsDataProvider : DataProvider<ILinearLoads>
    {
        public override ILinearLoads Get()
        {
            return new LinearLoads
            {
                Type = SoilLoadsType.Permanent,
                Nature = LoadsNature.Unfavorable,
                F = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsF).DefaultValueDouble(UnitSystem.Metric),
                Alpha = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsAlpha).DefaultValueDouble(UnitSystem.Metric),
                Z = 0
            };
        }
    }
}
