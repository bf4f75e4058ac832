namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: BoussinesqLoads, the loads' titles and, for each
    /// level, its Z and its values.
    /// </summary>
    public class DraleliaResultsBoussinesqTableSection : PrintSection
    {
        public DraleliaResultsBoussinesqTableSection()
            : base("BoussinesqLoads", "Titles")
        {
            this.AddList("Values", "Z", "Values");
        }

        public Section ResultsTableDocSection => this.DocSection;
    }
}
