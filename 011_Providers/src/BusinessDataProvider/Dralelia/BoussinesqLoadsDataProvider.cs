/*
 * Builds the default Boussinesq load for a new scenario. Every numeric field is read from sheet
 * pile validation data in metric units.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// A permanent unfavorable Boussinesq load whose A, L and Q come from validation defaults.
    /// </summary>
    public class BoussinesqLoadsDataProvider : DataProvider<IBoussinesqLoads>
    {
        public override IBoussinesqLoads Get()
        {
            // Each of A, L and Q makes its own GetValidationData call. They use the separate
            // LoadsA, LoadsL and LoadsQ keys.
            return new BoussinesqLoads
            {
                Type = SoilLoadsType.Permanent,
                Nature = LoadsNature.Unfavorable,
                A = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsA).DefaultValueDouble(UnitSystem.Metric),
                L = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsL).DefaultValueDouble(UnitSystem.Metric),
                Q = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LoadsQ).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
