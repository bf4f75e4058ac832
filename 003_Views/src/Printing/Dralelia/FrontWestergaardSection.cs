namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Westergaard.
    /// </summary>
    public class FrontWestergaardSection : PrintSection
    {
        public FrontWestergaardSection()
            : base("Westergaard", "FrontSoil")
        {
        }

        public Section WestergaardSection => this.DocSection;
    }
}
