/*
 * Supplies the default anchor filter with both the diameter filter and the Fy filter switched off.
 * Their values still hold the metric defaults of the DiameterFilter and Fy validation entries.
 */
using Business.Durability.Anchor;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    public class FilterAnchorDataProvider : DataProvider<IFilterAnchor>
    {
        public override IFilterAnchor Get()
        {
            return new FilterAnchor
            {
                FilterOnDiameter = false,
                FilterDiameter = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DiameterFilter).DefaultValueDouble(UnitSystem.Metric),
                FilterOnFy = false,
                FilterFy = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Fy).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
