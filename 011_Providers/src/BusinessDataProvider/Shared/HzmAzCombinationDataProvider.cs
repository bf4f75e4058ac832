#region Usings

using System.Linq;
using Business.Shared.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Shared
{
    /// <summary>
    /// Picks the first HZM/AZ combination, sorted by size, for the first section of the
    /// first sheet pile series.
    /// </summary>
    public class HzmAzCombinationDataProvider : DataProvider<IHzmAzCombination>
    {
        public override IHzmAzCombination Get()
        {
            // Throws if there are no series, sections or combinations, because indexing and
            // First() need at least one item.
            DataBaseSerieType serie = DataHelper.SheetPileProvider.GetSheetPileTypes()[0];
            ISheetSection sectionProfil = DataHelper.SheetPileProvider.GetSheetPiles(serie, null, SheetPileSortType.Default).First();
            return DataHelper.SheetPileProvider.GetHzmAzCombinations(HzmSortType.Size, sectionProfil, HzmSolutionType.KingPile).First();
        }
    }
}
