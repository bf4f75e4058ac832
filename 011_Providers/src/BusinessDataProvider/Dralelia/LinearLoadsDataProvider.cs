/*
 * Builds the default linear load for a new scenario from validation data in metric units.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// A permanent unfavorable linear load at level 0; Alpha takes the LoadsAlpha default.
    /// </summary>
    public class LinearLoadsDataProvider : DataProvider<ILinearLoads>
    {
        public override ILinearLoads Get()
        {
            // F comes from LoadsF. Alpha shares the LoadsAlpha key with
            // DistributedLoadsDataProvider, so both loads start at the same angle.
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
