#region Usings

using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Shared
{
    /// <summary>
    /// Water levels behind and in front both start at the same ZWater default.
    /// </summary>
    public class GeometryDataProvider : DataProvider<IGeometry>
    {
        public override IGeometry Get()
        {
            return new Geometry
            {
                ZTopSheetPile = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ZTopSheetPile).DefaultValueDouble(UnitSystem.Default),
                L = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LContour).DefaultValueDouble(UnitSystem.Default),
                ZWBack = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ZWater).DefaultValueDouble(UnitSystem.Default),
                ZWFront = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ZWater).DefaultValueDouble(UnitSystem.Default),
                HzmAzRatio = DataHelper.SheetPileProvider.GetValidationData(DataValueType.HzmAzRatio).DefaultValueDouble(UnitSystem.Default),
                CheckBuckling = true,
                IsBucklingCommon = true
            };
        }
    }
}
