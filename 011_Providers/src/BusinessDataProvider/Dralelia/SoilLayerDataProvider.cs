/*
 * Builds the default soil layer for a new scenario. The weights and strength values start unset,
 * and the reference heights and earth pressure parameters come from defaults.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Utils;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class SoilLayerDataProvider : DataProvider<ISoilLayer>
    {
        public override ISoilLayer Get()
        {
            // Gamma, GammaDry, GammaPrime, CK and PhiK start as NaN, which marks them as not
            // entered. Any arithmetic on them yields NaN until they are set. Each of the four
            // earth pressure fields is built by a separate Get call.
            return new SoilLayer
            {
                Name = "Default soil",
                ZTop = 0,
                Gamma = double.NaN,
                GammaDry = double.NaN,
                GammaPrime = double.NaN,
                CK = double.NaN,
                PhiK = double.NaN,
                SeismicBehaviour = SeismicBehaviorType.Undrained,
                HRefTop = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SoilHRefTop).DefaultValueDouble(UnitSystem.Metric),
                HRefBottom = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SoilHRefBottom).DefaultValueDouble(UnitSystem.Metric),
                Drained = true,
                StaticActive = DataHelper.GetInstance<IEarthPressureParameters>().Get(),
                SeismicActive = DataHelper.GetInstance<IEarthPressureParameters>().Get(),
                StaticPassive = DataHelper.GetInstance<IEarthPressureParameters>().Get(),
                SeismicPassive = DataHelper.GetInstance<IEarthPressureParameters>().Get()
            };
        }
    }
}
