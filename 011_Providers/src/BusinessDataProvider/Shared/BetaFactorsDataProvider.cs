/*
 * Builds default beta factors from the BetaB and BetaD validation defaults in metric units.
 */
#region Usings

using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Shared
{
    public class BetaFactorsDataProvider : DataProvider<IBetaFactors>
    {
        public override IBetaFactors Get()
        {
            // GetScenario in DataProvider replaces the head wall's factors with the first
            // scenario's when reduction factors are common.
            return new BetaFactors
            {
                BetaB = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BetaB).DefaultValueDouble(UnitSystem.Metric),
                BetaD = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BetaD).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
