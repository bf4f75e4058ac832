/*
 * Passes the key LinearLoads to the PrintSection base and adds a list at LinearLoadsList.ItemList
 * with six columns, Number through Alpha; LinearLoadsSection exposes the base's DocSection.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: LinearLoads.
    /// </summary>
    public class DraleliaLinearLoadsSection : PrintSection
    {
        public DraleliaLinearLoadsSection()
            : base("LinearLoads")
        {
            this.AddList("LinearLoadsList.ItemList", "Number", "LoadsNatureName", "LoadsTypeName", "Z", "F", "Alpha");
        }

        public Section LinearLoadsSection => this.DocSection;
    }
}
