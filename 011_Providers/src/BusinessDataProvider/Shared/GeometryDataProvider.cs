/*
 * Builds the default wall geometry from validation defaults in metric units, with buckling
 * checking turned on.
 */
#region Usings

using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Shared
{
    /// <summary>
    /// Water levels behind and in front both start at the same ZW default.
    /// </summary>
    public class GeometryDataProvider : DataProvider<IGeometry>
    {
        public override IGeometry Get()
        {
            // The top of the sheet pile comes from ZTop, and L from the BucklingLength default.
            // ZWBack and ZWFront each fetch the ZW value separately. CheckBuckling and
            // IsBucklingCommon both start true.
            return new Geometry
            {
                ZTopSheetPile = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ZTop).DefaultValueDouble(UnitSystem.Metric),
                L = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BucklingLength).DefaultValueDouble(UnitSystem.Metric),
                ZWBack = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ZW).DefaultValueDouble(UnitSystem.Metric),
                ZWFront = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ZW).DefaultValueDouble(UnitSystem.Metric),
                HzmAzRatio = DataHelper.SheetPileProvider.GetValidationData(DataValueType.HzmAzRatio).DefaultValueDouble(UnitSystem.Metric),
                CheckBuckling = true,
                IsBucklingCommon = true
            };
        }
    }
}
