using Business.Durability;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    /// <summary>
    /// Provide a default instance of the class.
    /// </summary>
    public class SteelQuantitiesDataProvider : DataProvider<ISteelQuantities>
    {
        /// <summary>
        /// Gets a default instance.
        /// </summary>
        /// <returns>A default instance.</returns>
        public override ISteelQuantities Get()
        {
            // Both lengths come from the metric validation defaults.
            return new SteelQuantities
            {
                LSsp = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SSPLength).DefaultValueDouble(UnitSystem.Metric),
                LWall = DataHelper.SheetPileProvider.GetValidationData(DataValueType.WallLength).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
