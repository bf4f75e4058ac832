/*
 * Builds a default corrosion value for the table assigned to the table property.
 */
#region Usings

using Business.Durability;
using Business.Durability.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Durability
{
    public class CorrosionValueDataProvider : DataProvider<ICorrosionValue>
    {
        /// <summary>
        /// Must be set before Get, which dereferences it. GetCorrosion and
        /// CorrosionRatesDataProvider both set it just before calling Get.
        /// </summary>
        public ICorrosionTable table { get; set; }

        public override ICorrosionValue Get()
        {
            // Back and front take identical defaults, with CIR set to 1 on both sides. Lines[1]
            // needs the table to have at least two lines. The Protection default is truncated by
            // the int cast, for example 2.7 becomes 2.
            return new CorrosionValue
            {
                Z = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Z).DefaultValueDouble(UnitSystem.Metric),
                CIRBack = 1,
                CIRFront = 1,
                CorrosionBackTotal = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotalLoss).DefaultValueDouble(UnitSystem.Metric),
                CorrosionFrontTotal = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotalLoss).DefaultValueDouble(UnitSystem.Metric),
                CorrosionBackRates = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionRates).DefaultValueDouble(UnitSystem.Metric),
                CorrosionFrontRates = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionRates).DefaultValueDouble(UnitSystem.Metric),
                CorrosionBackType = table.Lines[1],
                CorrosionFrontType = table.Lines[1],
                ProtectionBack = (int) DataHelper.SheetPileProvider.GetValidationData(DataValueType.Protection).DefaultValueDouble(UnitSystem.Metric),
                ProtectionFront = (int) DataHelper.SheetPileProvider.GetValidationData(DataValueType.Protection).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
