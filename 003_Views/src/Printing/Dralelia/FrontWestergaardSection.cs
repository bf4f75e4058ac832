/*
 * Builds the printed Westergaard section of the report: a bold translated title, then the list of
 * front soils.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Westergaard.
    /// </summary>
    public class FrontWestergaardSection : PrintSection
    {
        public FrontWestergaardSection()
            : base("Westergaard")
        {
            // Each front soil item prints as one comma-separated line of these five labelled
            // values.
            this.AddList("FrontSoil.ItemList", "Number", "Name", "BehaviorTypeName", "HRefTop", "HRefBottom");
        }

        public Section WestergaardSection => this.DocSection;
    }
}
