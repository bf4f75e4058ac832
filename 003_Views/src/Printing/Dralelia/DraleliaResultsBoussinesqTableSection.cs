namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: BoussinesqLoads.
    /// </summary>
    public class DraleliaResultsBoussinesqTableSection : PrintSection
    {
        public DraleliaResultsBoussinesqTableSection()
            : base("BoussinesqLoads", "Titles.Count", "Values.Count")
        {
        }

        public Section ResultsTableDocSection => this.DocSection;
    }
}
