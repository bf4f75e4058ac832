#region Usings

using Business.Dralelia.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Set FactorsType before Get, because it selects which Eurocode factor set is returned.
    /// </summary>
    public class DraleliaFactorsDataProvider : DataProvider<IDraleliaFactors>
    {
        public DraleliaFactorsApproachType FactorsType { get; set; }

        public override IDraleliaFactors Get()
        {
            // Find returns null when no set has this FactorsType, and the next line would then
            // throw. Each scenario gets its own copy of the provider's set.
            IDraleliaFactors result = DataHelper.SheetPileProvider.GetEurocodeDraleliaFactors().Find(x => x.FactorsType == FactorsType).CopyFrom();
            result.ClassicalSf = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ClassicalSf).DefaultValueDouble(UnitSystem.Metric);
            return result;
        }
    }
}
