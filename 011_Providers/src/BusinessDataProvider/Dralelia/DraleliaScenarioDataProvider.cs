#region Usings

using Business.Durability.Anchor;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    /// <summary>
    /// Builds a complete default Dralelia scenario: a cantilever wall project using the classical method, with
    /// separate head and anchor walls.
    /// </summary>
    public class DraleliaScenarioDataProvider : DataProvider<IDraleliaScenario>
    {
        public override IDraleliaScenario Get()
        {
            var scenario = new DraleliaScenario
            {
                Description = "Description",
                PersonnalNotes = "",
                HeadWall = DataHelper.GetInstance<IWall>().Get(),
                AnchorWall = DataHelper.GetInstance<IWall>().Get(),
                ProjectType = DraleliaProjectType.CantileverWall,
                CalculationMethod = DraleliaCalculationMethod.ClassicalMethod
            };
            // The as cast yields null unless the IDraleliaFactors mapping is
            // DraleliaFactorsDataProvider, and the next line would then throw.
            var provider = DataHelper.GetInstance<IDraleliaFactors>() as DraleliaFactorsDataProvider;
            provider.FactorsType = DraleliaFactorsApproachType.NationalAnnex;
            scenario.Factors = provider.Get();
            // A fresh provider is fetched so the Custom set does not reuse the FactorsType that
            // was set for NationalAnnex.
            provider = DataHelper.GetInstance<IDraleliaFactors>() as DraleliaFactorsDataProvider;
            provider.FactorsType = DraleliaFactorsApproachType.Custom;
            scenario.CustomFactor = provider.Get();
            scenario.DeltaF = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DeltaE).DefaultValueDouble(UnitSystem.Metric);
            scenario.PercentageOfF0 = DataHelper.SheetPileProvider.GetValidationData(DataValueType.PercentageOfF0).DefaultValueDouble(UnitSystem.Metric);
            // Anchor, TieRods and AnchorTieRod are three separate default anchorages.
            scenario.Anchor = DataHelper.GetInstance<IAnchorage>().Get();
            scenario.TieRods = DataHelper.GetInstance<IAnchorage>().Get();
            scenario.Strut = DataHelper.GetInstance<IStrut>().Get();
            scenario.AnchorTieRod = DataHelper.GetInstance<IAnchorage>().Get();
            scenario.SeismicConditions = DataHelper.GetInstance<ISeismicConditions>().Get();
            // Seismic calculation is off by default, although default seismic conditions are still
            // filled in.
            scenario.SeismicCalculation = false;
            scenario.ElevationDefinition = ElevationDefinitionType.Elevation;
            scenario.CalculationStep = DataHelper.SheetPileProvider.GetValidationData(DataValueType.CalculationStep).DefaultValueDouble(UnitSystem.Metric);
            scenario.DistanceBetweenWalls = DataHelper.SheetPileProvider.GetValidationData(DataValueType.DistanceBetweenWalls).DefaultValueDouble(UnitSystem.Metric);
            scenario.DrawingOption = DataHelper.GetInstance<IDraleliaDrawingCutOption>().Get();
            return scenario;
        }
    }
}
