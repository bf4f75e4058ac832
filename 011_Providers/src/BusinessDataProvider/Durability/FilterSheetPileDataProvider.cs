/*
 * Supplies the default sheet pile filter with every option switched off, including the good sheet
 * piles option. The Ly, Tf and Tw thresholds still take metric defaults from validation entries.
 */
using Business.Durability;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    public class FilterSheetPileDataProvider : DataProvider<IFilterSheetPile>
    {
        public override IFilterSheetPile Get()
        {
            // Ly is read from the IMin entry, while Tf and Tw use the TfMin and TwMin entries.
            return new FilterSheetPile
            {
                IsGoodSheetPilesEnabled = false,
                IsLyEnabled = false,
                Ly = DataHelper.SheetPileProvider.GetValidationData(DataValueType.IMin).DefaultValueDouble(UnitSystem.Metric),
                IsTfEnabled = false,
                Tf = DataHelper.SheetPileProvider.GetValidationData(DataValueType.TfMin).DefaultValueDouble(UnitSystem.Metric),
                IsTwEnabled = false,
                Tw = DataHelper.SheetPileProvider.GetValidationData(DataValueType.TwMin).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
