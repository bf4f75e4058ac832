#region Usings

using Business.Durability;
using Business.Durability.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Durability
{
    /// <summary>
    /// Default corrosion values that have the same settings on both the back and front faces; table
    /// must be set before Get.
    /// </summary>
    public class CorrosionValueDataProvider : DataProvider<ICorrosionValue>
    {
        public ICorrosionTable table { get; set; }

        public override ICorrosionValue Get()
        {
            return new CorrosionValue
            {
                Z = DataHelper.SheetPileProvider.GetValidationData(DataValueType.PileZDefinition).DefaultValueDouble(UnitSystem.Default),
                CIRBack = 1,
                CIRFront = 1,
                CorrosionBackTotal = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotal).DefaultValueDouble(UnitSystem.Default),
                CorrosionFrontTotal = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotal).DefaultValueDouble(UnitSystem.Default),
                CorrosionBackRates = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotal).DefaultValueDouble(UnitSystem.Default),
                CorrosionFrontRates = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CorrosionTotal).DefaultValueDouble(UnitSystem.Default),
                CorrosionBackType = table.Lines[1],
                CorrosionFrontType = table.Lines[1],
                ProtectionBack = (int) DataHelper.SheetPileProvider.GetValidationData(DataValueType.ProtectionPercentage).DefaultValueDouble(UnitSystem.Default),
                ProtectionFront = (int) DataHelper.SheetPileProvider.GetValidationData(DataValueType.ProtectionPercentage).DefaultValueDouble(UnitSystem.Default)
            };
        }
    }
}
