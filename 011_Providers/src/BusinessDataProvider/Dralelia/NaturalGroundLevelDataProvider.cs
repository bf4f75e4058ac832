#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// The horizontal natural ground level starts flat at 0 on both sides, and its A, B, Beta and
    /// DeltaA come from validation defaults.
    /// </summary>
    public class NaturalGroundLevelDataProvider : DataProvider<INaturalGroundLevel>
    {
        public override INaturalGroundLevel Get()
        {
            return new NaturalGroundLevel
            {
                Type = NGLType.Horizontal,
                Z0 = 0,
                Z1 = 0,
                A = DataHelper.SheetPileProvider.GetValidationData(DataValueType.NglA).DefaultValueDouble(UnitSystem.Metric),
                B = DataHelper.SheetPileProvider.GetValidationData(DataValueType.NglB).DefaultValueDouble(UnitSystem.Metric),
                Beta = DataHelper.SheetPileProvider.GetValidationData(DataValueType.NglBeta).DefaultValueDouble(UnitSystem.Metric),
                DeltaA = DataHelper.SheetPileProvider.GetValidationData(DataValueType.NglDeltaA).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
