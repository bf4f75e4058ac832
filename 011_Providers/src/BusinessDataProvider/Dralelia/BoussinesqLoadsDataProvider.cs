#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// A static back-side Boussinesq load whose A, L and Q come from validation defaults.
    /// </summary>
    public class BoussinesqLoadsDataProvider : DataProvider<IBoussinesqLoads>
    {
        public override IBoussinesqLoads Get()
        {
            return new BoussinesqLoads
            {
                Type = SoilLoadsType.BackSoilLoad,
                Nature = LoadsNature.Static,
                A = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BoussinesqA).DefaultValueDouble(UnitSystem.Default),
                L = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BoussinesqL).DefaultValueDouble(UnitSystem.Default),
                Q = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Q).DefaultValueDouble(UnitSystem.Default)
            };
        }
    }
}
