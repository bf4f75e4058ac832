/*
 * Passes the key DistributedLoads to the PrintSection base and adds a list at
 * DistributedLoadsList.ItemList with eight columns, Number through Alpha; DistributedSection
 * exposes the base's DocSection.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: DistributedLoads.
    /// </summary>
    public class DistributedLoadsSection : PrintSection
    {
        public DistributedLoadsSection()
            : base("DistributedLoads")
        {
            this.AddList("DistributedLoadsList.ItemList", "Number", "LoadsNatureName", "LoadsTypeName", "Z", "Q1", "Z2", "Q2", "Alpha");
        }

        public Section DistributedSection => this.DocSection;
    }
}
