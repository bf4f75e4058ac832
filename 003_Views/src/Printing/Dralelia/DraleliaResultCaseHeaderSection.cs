namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Results.
    /// </summary>
    public class DraleliaResultCaseHeaderSection : PrintSection
    {
        public DraleliaResultCaseHeaderSection()
            : base("Results", "ResultCaseName", "CombinationName", "ErrorToDisplay")
        {
        }

        public Section ResultsTableDocSection => this.DocSection;
    }
}
