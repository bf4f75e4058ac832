/*
 * Builds the single default pressure point that HydraulicConditionDataProvider puts into each new
 * hydraulic condition.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    internal class PressureDataProvider : DataProvider<IPressure>
    {
        public override IPressure Get()
        {
            // The point sits at level 0, and U comes from the PressureU metric default.
            return new Pressure
            {
                Z = 0,
                U = DataHelper.SheetPileProvider.GetValidationData(DataValueType.PressureU).DefaultValueDouble(UnitSystem.Metric)
            };
        }
    }
}
