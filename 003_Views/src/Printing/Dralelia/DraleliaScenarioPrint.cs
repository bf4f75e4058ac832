/*
 * Prints the Scenario section with one line per path. If ResultTab.ScenarioErrors holds a list,
 * its items print joined by commas.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Scenario.
    /// </summary>
    public class DraleliaScenarioPrint : PrintSection
    {
        public DraleliaScenarioPrint()
            : base("Scenario", "ProjectTab.Description", "ProjectTab.ProjectTypeName", "ProjectTab.CalculationMethodTitle", "SheetPileTab.SectionName", "ResultTab.ScenarioErrors")
        {
        }

        public Section ProjectDocSection => this.DocSection;
    }
}
