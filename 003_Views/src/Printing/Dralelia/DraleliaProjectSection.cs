/*
 * Passes the key Project and eight project field names, from Description to DistanceBetweenWalls,
 * to the PrintSection base without adding a list; ProjectDocSection exposes the base's DocSection.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Project.
    /// </summary>
    public class DraleliaProjectSection : PrintSection
    {
        public DraleliaProjectSection()
            : base("Project", "Description", "ProjectTypeName", "CalculationMethodTitle", "SelectedFactorsApproach", "SelectedElevationDefinition", "CalculationStep", "IsSeismicCalculation", "DistanceBetweenWalls")
        {
        }

        public Section ProjectDocSection => this.DocSection;
    }
}
