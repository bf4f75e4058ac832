/*
 * Picks the first sheet pile of the first sheet pile type in default sort order, and gives it the
 * first steel grade listed for it.
 */
using Business.Shared.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    class SheetSectionDataProvider : DataProvider<ISheetSection>
    {
        public override ISheetSection Get()
        {
            DataBaseSerieType sheetPileType = DataHelper.SheetPileProvider.GetSheetPileTypes()[0];
            ISheetSection sheetPile = DataHelper.SheetPileProvider.GetSheetPiles(sheetPileType, null, SheetPileSortType.Default)[0];
            // Unlike the metric-only lookups elsewhere, the grades here are listed for the
            // configured unit system.
            sheetPile.Grade = DataHelper.SheetPileProvider.GetSteelGrades(sheetPile, ConfigurationHandler.GetUnitSystem())[0];
            return sheetPile;
        }
    }
}
