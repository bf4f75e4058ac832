/*
 * Supplies the default swivel for the plate provider, which requests one for each plate. Its steel
 * grade is the first entry of the plate steel grade list for false, the same grade the plate
 * takes, and each size is a metric default read through the sheet pile provider.
 */
using Business.Durability.Anchor;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    public class SwivelDataProvider : DataProvider<ISwivel>
    {
        /// <summary>
        /// The first grade is read by index, so the plate steel grade list must hold at least one
        /// entry.
        /// </summary>
        public override ISwivel Get()
        {
            // Every size uses the Plate default, as in the plate.
            return new Swivel
            {
                SteelGrade = DataHelper.SheetPileProvider.GetPlateSteelGradeList(false)[0],
                Tsp = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Bsp = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Hsp = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Dsp = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Wsp = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
            };
        }
    }
}
