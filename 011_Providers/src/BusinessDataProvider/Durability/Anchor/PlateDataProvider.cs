/*
 * Builds the default anchor plate from a Plate constructed with true. Its steel grade is the first
 * entry of the plate steel grade list returned for false. The swivel and the nut come from their
 * own providers, and every size is a metric default. The anchor and bolt contexts each ask for a
 * front plate and a back plate.
 */
using Business.Durability.Anchor;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability.Anchor
{
    class PlateDataProvider : DataProvider<IPlate>
    {
        /// <summary>
        /// The [0] indexes need a non-empty plate steel grade list, and every size lookup goes
        /// through the same Plate validation entry.
        /// </summary>
        public override IPlate Get()
        {
            // Every dimension, Ta included, uses the Plate default; the swivel and nut are new
            // instances for each plate.
            return new Plate(true)
            {
                SteelGrade = DataHelper.SheetPileProvider.GetPlateSteelGradeList(false)[0],
                Swivel = DataHelper.GetInstance<ISwivel>().Get(),
                Nut = DataHelper.GetInstance<INut>().Get(),
                Ba = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Ha = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Da = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                Ta = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                D = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric),
                DPrime = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Plate).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
