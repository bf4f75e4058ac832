/*
 * Builds one set of default earth pressure parameters from validation data in metric units.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class EarthPressureParametersDataProvider : DataProvider<IEarthPressureParameters>
    {
        public override IEarthPressureParameters Get()
        {
            // SoilLayerDataProvider calls this four times, once for each of static and seismic
            // active and passive, so each layer starts with four identical sets.
            return new EarthPressureParameters
            {
                DeltaPhi = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DeltaPhi).DefaultValueDouble(UnitSystem.Metric),
                KGamma = DataHelper.SheetPileProvider.GetValidationData(DataValueType.KGamma).DefaultValueDouble(UnitSystem.Metric),
                KC = DataHelper.SheetPileProvider.GetValidationData(DataValueType.KC).DefaultValueDouble(UnitSystem.Metric),
                KMin = DataHelper.SheetPileProvider.GetValidationData(DataValueType.KMin).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
