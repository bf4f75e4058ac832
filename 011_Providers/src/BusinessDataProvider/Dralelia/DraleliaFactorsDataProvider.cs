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
            // throw.
            IDraleliaFactors result = DataHelper.SheetPileProvider.GetEurocodeDraleliaFactors().Find(x => x.FactorsType == FactorsType);
            // This writes ClassicalSf onto the object returned by the provider's list and does not
            // make a copy first.
            result.ClassicalSf = DataHelper.SheetPileProvider.GetValidationData(DataValueType.ClassicalSf).DefaultValueDouble(UnitSystem.Metric);
            return result;
        }
    }
}
