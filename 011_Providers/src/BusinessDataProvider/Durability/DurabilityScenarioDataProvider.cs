/*
 * Builds the default durability scenario from other registered providers. The head and anchor
 * walls, the gamma standard, the specific gamma factors and the anchor safety factors each come
 * from DataHelper.GetInstance. Service life and the safety factors take metric validation
 * defaults. After construction, the gamma standard is given the specific factors.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Configuration;
using Common.Enums;

namespace Providers.BusinessDataProvider.Durability
{
    public class DurabilityScenarioDataProvider : DataProvider<IDurabilityScenario>
    {
        public override IDurabilityScenario Get()
        {
            // The anchor wall is built even though IsAnchorWallPresent is false. The ServiceLife
            // cast from double to int drops any fraction, so 50.9 would become 50. WalingSfFactor
            // = { Sf = ... } sets Sf on the object the scenario already holds and does not create
            // a new one.
            IDurabilityScenario scenario = new Business.Durability.DurabilityScenario
            {
                HeadWall = DataHelper.GetInstance<Business.Shared.Interface.IWall>().Get(),
                AnchorWall = DataHelper.GetInstance<Business.Shared.Interface.IWall>().Get(),
                IsAnchorWallPresent = false,
                GammaStandard = DataHelper.GetInstance<IGammaStandard>().Get(),
                SpecificGammaFactors = DataHelper.GetInstance<IGammaFactors>().Get(),


                ChartDisplayPropertyType = ChartDisplayPropertyType.Soil,
                CalculationMethod = CalculationMethod.EC3,
                Description = "Description",
                PersonnalNotes = "",
                ServiceLife = (int) DataHelper.SheetPileProvider.GetValidationData(DataValueType.ServiceLife).DefaultValueDouble(UnitSystem.Metric),
                FS = DataHelper.SheetPileProvider.GetValidationData(DataValueType.Sf).DefaultValueDouble(UnitSystem.Metric),
                FSMax = DataHelper.SheetPileProvider.GetValidationData(DataValueType.SfMax).DefaultValueDouble(UnitSystem.Metric),
                SumEPDC3AndD = true,
                SumEPDA4 = true,
                CalculateEPDAnchorWall = true,
                CalculateEPDHeadWall = true,
                IsLCAComparisonActivated = false,
                WalingSfFactor = { Sf = DataHelper.SheetPileProvider.GetValidationData(DataValueType.WalingFS).DefaultValueDouble(UnitSystem.Metric)},
                AnchorCalculationMethod = AnchorCalculationMethod.EC35,
                AnchorSfFactors = DataHelper.GetInstance<Business.Durability.Anchor.IAnchorSfFactors>().Get()
            };

            // This runs after the initializer because an initializer cannot refer to the scenario
            // it is creating. The gamma standard provider returns null when no standard matches,
            // so this line needs it to have found one.
            scenario.GammaStandard.GammaFactor = scenario.SpecificGammaFactors;

            return scenario;
        }
    }
}
