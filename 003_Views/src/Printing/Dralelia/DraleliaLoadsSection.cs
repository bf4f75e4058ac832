namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Loads.
    /// </summary>
    public class DraleliaLoadsSection : PrintSection
    {
        public DraleliaLoadsSection()
            : base("Loads", "FrontCaquotLoads", "BackCaquotLoads", "IsMethodEurocode")
        {
        }

        public Section LoadsDocSection => this.DocSection;
    }
}
