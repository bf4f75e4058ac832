/*
 * Manages a list of durability scenarios, with a current one, plus flags saying which settings are
 * shared by all scenarios. Each SetCommon method pushes one value into every scenario's head wall,
 * anchor wall or scenario-level field. Most of them give each scenario its own CopyFrom result,
 * while SetCommonSheetPileSection assigns the picker fields directly and copies only the filter.
 * CopyFrom copies the scenarios in order and maps the current scenario onto its copy by position.
 */
namespace Business.Durability {
    using Business.Durability.Interface;
    using Business.Shared;
    using Business.Shared.Interface;
    using Common.Enums;

    /// <summary>   Durability project. </summary>
    public class DurabilityProject : ScenarioManager<IDurabilityScenario>, IDurabilityProject {
        /// <inheritdoc/>
        public bool IsPartialSafetyCommon { get; set; }

        /// <inheritdoc/>
        public bool IsReductionFactorsCommon { get; set; }

        /// <inheritdoc/>
        public bool IsServiceLifeCommon { get; set; }

        /// <inheritdoc/>
        public bool IsSteelQuantitiesCommon { get; set; }

        /// <inheritdoc/>
        public bool IsSheetPileSectionCommon { get; set; }

        /// <inheritdoc/>
        public bool IsCommonCurrentAnchorFixationContextFrontPlateNutValue_With_BoltContextBackPlateNutValue { get; set; }

        /// <inheritdoc/>
        public override IScenarioManager<IDurabilityScenario> CopyFrom() {
            var copy = new DurabilityProject {
                IsPartialSafetyCommon = IsPartialSafetyCommon,
                IsReductionFactorsCommon = IsReductionFactorsCommon,
                IsServiceLifeCommon = IsServiceLifeCommon,
                IsSteelQuantitiesCommon = IsSteelQuantitiesCommon,
                WallDisplayType = WallDisplayType,
                EPDWallDisplayType = EPDWallDisplayType,
            };
            // The index is found by reference, with the interface's ==, before the copies are
            // made. Copies are added in the same order, so position index in the copy is the copy
            // of the current scenario.
            var index = Scenarios.FindIndex(x => x == CurrentScenario);
            foreach (var item in Scenarios) {
                copy.Scenarios.Add(item.CopyFrom());
            }
            // The current scenario is not in the list but scenarios exist, so the copy falls back
            // to its first scenario. Example: with three scenarios and no match, index is -1 and
            // the copy's current becomes its Scenarios[0].
            if (index == -1 && Scenarios.Count != 0) {
                copy.CurrentScenario = copy.Scenarios[0];
            }
            else if (index != -1) {
                copy.CurrentScenario = copy.Scenarios[index];
            }
            return copy;
        }

        /// <inheritdoc/>
        public void SetCommonSteelQuantities(ISteelQuantities value, WallDisplayType wallType) {
            // Each scenario gets its own CopyFrom of value, so later edits to one scenario do not
            // reach the others. Any wallType other than HeadWall goes to the anchor wall.
            foreach (var scenario in Scenarios) {
                if (wallType == WallDisplayType.HeadWall) {
                    scenario.HeadWall.SteelQuantities = value.CopyFrom();
                }
                else {
                    scenario.AnchorWall.SteelQuantities = value.CopyFrom();
                }
            }
        }

        /// <inheritdoc/>
        public void SetCommonServiceLife(int value) {
            foreach (var scenario in Scenarios) {
                scenario.ServiceLife = value;
            }
        }

        /// <inheritdoc/>
        public void SetCommonBetaFactors(IBetaFactors value, WallDisplayType wallType) {
            // As with steel quantities, each scenario gets a separate copy, and every wallType
            // except HeadWall targets the anchor wall.
            foreach (var scenario in Scenarios) {
                if (wallType == WallDisplayType.HeadWall) {
                    scenario.HeadWall.BetaFactors = value.CopyFrom();
                }
                else {
                    scenario.AnchorWall.BetaFactors = value.CopyFrom();
                }
            }
        }

        /// <inheritdoc/>
        public void SetCommonGammaFactors(IGammaStandard value, IGammaFactors specificGammaFactors) {
            // Both the gamma standard and the specific gamma factors are copied for each scenario,
            // whatever the wall type. Neither argument may be null.
            foreach (var scenario in Scenarios) {
                scenario.GammaStandard = value.CopyFrom();
                scenario.SpecificGammaFactors = specificGammaFactors.CopyFrom();
            }
        }

        /// <inheritdoc/>
        public void SetCommonSheetPileSection(IWall wall, WallDisplayType wallType) {
            // Only AnchorWall and HeadWall are handled, and any other wall type falls through to
            // the exception. Picker fields and flags are assigned directly, and only Filter is
            // copied through CopyFrom.
            if (wallType == WallDisplayType.AnchorWall) {
                foreach (var scenario in Scenarios) {
                    scenario.AnchorWall.MainPicker.SheetPileSort = wall.MainPicker.SheetPileSort;
                    scenario.AnchorWall.MainPicker.SheetSection = wall.MainPicker.SheetSection;
                    scenario.AnchorWall.MainPicker.DataBaseType = wall.MainPicker.DataBaseType;
                    scenario.AnchorWall.MainPicker.SteelGrade = wall.MainPicker.SteelGrade;
                    scenario.AnchorWall.ShowAllSteelGrades = wall.ShowAllSteelGrades;
                    scenario.AnchorWall.ReduceFyForClass3 = wall.ReduceFyForClass3;
                    scenario.AnchorWall.Filter = wall.Filter.CopyFrom();
                    scenario.AnchorWall.UseWel = wall.UseWel;
                    scenario.AnchorWall.WeldedZPiles = wall.WeldedZPiles;
                }
            }
            else if (wallType == WallDisplayType.HeadWall) {
                foreach (var scenario in Scenarios) {
                    scenario.HeadWall.MainPicker.SheetPileSort = wall.MainPicker.SheetPileSort;
                    scenario.HeadWall.MainPicker.SheetSection = wall.MainPicker.SheetSection;
                    scenario.HeadWall.MainPicker.DataBaseType = wall.MainPicker.DataBaseType;
                    scenario.HeadWall.MainPicker.SteelGrade = wall.MainPicker.SteelGrade;
                    scenario.HeadWall.ShowAllSteelGrades = wall.ShowAllSteelGrades;
                    scenario.HeadWall.ReduceFyForClass3 = wall.ReduceFyForClass3;
                    scenario.HeadWall.Filter = wall.Filter.CopyFrom();
                    scenario.HeadWall.UseWel = wall.UseWel;
                    scenario.HeadWall.WeldedZPiles = wall.WeldedZPiles;
                }
            }
            else {
                // Reached for any wallType other than AnchorWall and HeadWall, after no scenario
                // has been changed.
                throw new System.NotImplementedException();
            }
        }
    }
}
