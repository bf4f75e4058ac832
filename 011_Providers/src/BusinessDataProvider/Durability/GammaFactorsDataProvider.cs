/*
 * Supplies the default partial factors, each from the metric default of its own validation entry:
 * GammaM0, GammaM1, GammaM2 and GammaMtSer. The durability scenario provider takes this as its
 * specific gamma factors and assigns it to the gamma standard.
 */
using Business.Durability;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    public class GammaFactorsDataProvider : DataProvider<IGammaFactors>
    {
        public override IGammaFactors Get()
        {
            return new GammaFactors
            {
                Gamma0 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.GammaM0).DefaultValueDouble(UnitSystem.Metric),
                Gamma1 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.GammaM1).DefaultValueDouble(UnitSystem.Metric),
                Gamma2 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.GammaM2).DefaultValueDouble(UnitSystem.Metric),
                GammaMtser = DataHelper.SheetPileProvider.GetValidationData(DataValueType.GammaMtSer).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
