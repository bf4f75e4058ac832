/*
 * Builds the Westergaard section of the printed Dralelia report: a list of the back soil items,
 * with its document section exposed under its own name.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Westergaard.
    /// </summary>
    public class BackWestergaardSection : PrintSection
    {
        public BackWestergaardSection()
            : base("Westergaard")
        {
            this.AddList("BackSoil.ItemList", "Number", "Name", "BehaviorTypeName", "HRefTop", "HRefBottom");
        }

        /// <summary>
        /// The same object as DocSection, named for this section.
        /// </summary>
        public Section WestergaardSection => this.DocSection;
    }
}
