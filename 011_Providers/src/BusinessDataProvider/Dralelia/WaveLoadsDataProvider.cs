/*
 * Builds the default wave load settings for a new scenario from validation data.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class WaveLoadsDataProvider : DataProvider<IWaveLoads>
    {
        public override IWaveLoads Get()
        {
            // Wave loads start inactive, with the sea bed at level 0. The T, H and Theta defaults
            // are still filled in, so activating the loads needs no further entry.
            return new WaveLoads
            {
                IsActive = false,
                ZSeaBed = 0,
                T = DataHelper.SheetPileProvider.GetValidationData(DataValueType.WaveLoadsT).DefaultValueDouble(UnitSystem.Metric),
                H = DataHelper.SheetPileProvider.GetValidationData(DataValueType.WaveLoadsH).DefaultValueDouble(UnitSystem.Metric),
                Theta = DataHelper.SheetPileProvider.GetValidationData(DataValueType.WaveLoadsTheta).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
