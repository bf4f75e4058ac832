#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Utils;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// The soil unit weights, cohesion and friction angle start as NaN, so they stay unset until
    /// the user enters them.
    /// </summary>
    public class SoilLayerDataProvider : DataProvider<ISoilLayer>
    {
        public override ISoilLayer Get()
        {
            return new SoilLayer
            {
                Name = "Default soil",
                ZTop = 0,
                Gamma = double.NaN,
                GammaDry = double.NaN,
                GammaPrime = double.NaN,
                CK = double.NaN,
                PhiK = double.NaN,
                SeismicBehaviour = SeismicBehaviorType.Cohesive,
                HRefTop = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LayerHRefTop).DefaultValueDouble(UnitSystem.Default),
                HRefBottom = DataHelper.SheetPileProvider.GetValidationData(DataValueType.LayerHRefBottom).DefaultValueDouble(UnitSystem.Default),
                Drained = true,
                StaticActive = DataHelper.GetInstance<IEarthPressureParameters>().Get(),
                SeismicActive = DataHelper.GetInstance<IEarthPressureParameters>().Get(),
                StaticPassive = DataHelper.GetInstance<IEarthPressureParameters>().Get(),
                SeismicPassive = DataHelper.GetInstance<IEarthPressureParameters>().Get()
            };
        }
    }
}
