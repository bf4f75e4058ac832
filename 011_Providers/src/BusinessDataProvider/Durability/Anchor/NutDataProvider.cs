/*
 * Builds a new default nut on each call, with its sizes in metric units. The plate provider
 * requests one nut for every plate it builds.
 */
using Business.Durability.Anchor;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    public class NutDataProvider : DataProvider<INut>
    {
        public override INut Get()
        {
            // Dsg and E both take the Plate validation default.
            return new Nut
            {
                Dsg = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                E = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
