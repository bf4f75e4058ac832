/*
 * Passes the key BoussinesqLoads to the PrintSection base and adds a list at
 * BoussinesqLoadsList.ItemList with nine columns, including SideName; BoussinesqSection exposes
 * the base's DocSection.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: BoussinesqLoads.
    /// </summary>
    public class DraleliaBoussinesqSection : PrintSection
    {
        public DraleliaBoussinesqSection()
            : base("BoussinesqLoads")
        {
            this.AddList("BoussinesqLoadsList.ItemList", "Number", "SideName", "LoadsNatureName", "LoadsTypeName", "Z", "Q", "A", "L", "AlphaE");
        }

        public Section BoussinesqSection => this.DocSection;
    }
}
