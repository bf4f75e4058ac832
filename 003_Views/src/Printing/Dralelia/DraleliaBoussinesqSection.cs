namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: BoussinesqLoads.
    /// </summary>
    public class DraleliaBoussinesqSection : PrintSection
    {
        public DraleliaBoussinesqSection()
            : base("BoussinesqLoads", "BoussinesqLoadsList")
        {
        }

        public Section BoussinesqSection => this.DocSection;
    }
}
