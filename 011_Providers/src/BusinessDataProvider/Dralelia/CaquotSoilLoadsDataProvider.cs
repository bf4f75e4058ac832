/*
 * Builds the default Caquot surcharge from validation data, reading Q in metric units.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// A permanent unfavorable Caquot surcharge at level 0 using the default Q.
    /// </summary>
    public class CaquotSoilLoadsDataProvider : DataProvider<ICaquotSoilLoads>
    {
        public override ICaquotSoilLoads Get()
        {
            // Q uses LoadsQCaquot, a key separate from the LoadsQ used for Boussinesq loads.
            return new CaquotSoilLoads
            {
                Type = SoilLoadsType.Permanent,
                Nature = LoadsNature.Unfavorable,
                Q = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsQCaquot).DefaultValueDouble(UnitSystem.Metric),
                Z = 0
            };
        }
    }
}
