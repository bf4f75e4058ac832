/*
 * Prints a Results section: a translated title, then one "path: value" line per path passed to the
 * base, bound to the section's data context.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Results.
    /// </summary>
    public class DraleliaResultsTableSection2 : PrintSection
    {
        public DraleliaResultsTableSection2()
            : base("Results", "ResultCaseName", "RealMinVEd", "RealMaxVEd", "RealMinNEd", "RealMaxNEd", "RealMinRotation", "RealMaxRotation")
        {
        }

        public Section ResultsTableDocSection => this.DocSection;
    }
}
