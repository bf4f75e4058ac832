namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Results.
    /// </summary>
    public class DraleliaResultsTableSection1 : PrintSection
    {
        public DraleliaResultsTableSection1()
            : base("Results", "ResultCaseName", "RealMinE", "RealMaxE", "RealMinMEd", "RealMaxMEd")
        {
        }

        public Section ResultsTableDocSection => this.DocSection;
    }
}
