namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Loads.
    /// </summary>
    public class DraleliaLoadsSection : PrintSection
    {
        public DraleliaLoadsSection()
            : base("Loads", "FrontCaquotLoads.Q", "BackCaquotLoads.Q", "IsMethodEurocode")
        {
        }

        public Section LoadsDocSection => this.DocSection;
    }
}
