/*
 * Builds the default sheet pile picker around the default sheet section. It searches all database
 * series, sorts by weight per surface area strip, and takes its HZM/AZ combination from its own
 * provider.
 */
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    public class SheetPilePickerDataProvider : DataProvider<ISheetPilePicker>
    {
        public override ISheetPilePicker Get()
        {
            SheetPilePicker instance = new SheetPilePicker
            {
                SheetSection = DataHelper.GetInstance<ISheetSection>().Get(),
                DataBaseType = DataBaseSerieType.All
            };
            // This runs after the initializer because it reads the grade of the section just
            // assigned. The section provider sets that grade before returning.
            instance.SteelGrade = instance.SheetSection.Grade;
            instance.SheetPileSort = SheetPileSortType.ByWeightPerUnitsSurfaceAreaStrip;
            instance.HzmAzCombination = DataHelper.GetInstance<IHzmAzCombination>().Get();
            instance.HzmSort = HzmSortType.Size;
            instance.HzmSolution = HzmSolutionType.KingPile;

            return instance;
        }
    }
}
