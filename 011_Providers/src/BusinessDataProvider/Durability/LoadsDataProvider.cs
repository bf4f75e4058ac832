/*
 * Supplies the default loads for the wall anchor parameters. Number is set to 1, and every other
 * value takes the metric default of its validation entry through the sheet pile provider.
 */
using Business.Durability.Interface;
using Business.Shared;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    public class LoadsDataProvider : DataProvider<ILoads>
    {
        public override ILoads Get()
        {
            // E uses the DeflectionE entry. Z and Corrosion read the Z and total corrosion loss
            // entries, which the anchorage and the anchor contexts also use for their own
            // defaults.
            return new Loads
            {
                Number = 1,
                BucklingLength = DataHelper.SheetPileProvider.GetValidationData(DataValueType.BucklingLength).DefaultValueDouble(UnitSystem.Metric),
                E = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DeflectionE).DefaultValueDouble(UnitSystem.Metric),
                MEd = DataHelper.SheetPileProvider.GetValidationData(DataValueType.MEd).DefaultValueDouble(UnitSystem.Metric),
                VEd = DataHelper.SheetPileProvider.GetValidationData(DataValueType.VEd).DefaultValueDouble(UnitSystem.Metric),
                NEd = DataHelper.SheetPileProvider.GetValidationData(DataValueType.NEd).DefaultValueDouble(UnitSystem.Metric),
                Z = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Z).DefaultValueDouble(UnitSystem.Metric),
                Corrosion = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotalLoss).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
