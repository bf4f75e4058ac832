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
                Type = SoilLoadsType.BackSoilLoad,
                Nature = LoadsNature.Static,
                F = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LinearQ).DefaultValueDouble(UnitSystem.Default),
                Alpha = DataHelper.SheetPileProvider.GetValidationData(DataValueType.AlphaLoadsOrWave).DefaultValueDouble(UnitSystem.Default),
                Z = 0
            };
        }
    }
}
