#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// A static back-side Caquot surcharge at level 0 using the default Q.
    /// </summary>
    public class CaquotSoilLoadsDataProvider : DataProvider<ICaquotSoilLoads>
    {
        public override ICaquotSoilLoads Get()
        {
            return new CaquotSoilLoads
            {
                Type = SoilLoadsType.BackSoilLoad,
                Nature = LoadsNature.Static,
                Q = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Q).DefaultValueDouble(UnitSystem.Default),
                Z = 0
            };
        }
    }
}
