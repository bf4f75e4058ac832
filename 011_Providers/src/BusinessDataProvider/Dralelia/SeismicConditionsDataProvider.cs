#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Seismic conditions default to the Monobe method, and Kh and Kv come from validation
    /// data.
    /// </summary>
    public class SeismicConditionsDataProvider : DataProvider<ISeismicConditions>
    {
        public override ISeismicConditions Get()
        {
            return new SeismicConditions
            {
                CalculationMethod = SeismicCalculationMethod.Monobe,
                Kh = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SeismicKh).DefaultValueDouble(UnitSystem.Metric),
                Kv = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SeismicKv).DefaultValueDouble(UnitSystem.Metric),
                InertialForceWallEquilibrium = true
            };
        }
    }
}
