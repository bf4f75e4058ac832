/*
 * Supplies the default anchor safety factors. The Torrevan net-area factor and the ASDO shaft and
 * thread factors each take the metric default of their own validation entry from the sheet pile
 * provider.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    public class AnchorSfFactorsDataProvider : DataProvider<IAnchorSfFactors>
    {
        public override IAnchorSfFactors Get()
        {
            // A new instance is built on every call, so each caller gets its own set of factors.
            return new AnchorSfFactors
            {
                SfTorrevanNetArea = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SfTorrevanNetArea).DefaultValueDouble(UnitSystem.Metric),
                SfAsdoShaft = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SfAsdoShaft).DefaultValueDouble(UnitSystem.Metric),
                SfAsdoThread = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SfAsdoThread).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
