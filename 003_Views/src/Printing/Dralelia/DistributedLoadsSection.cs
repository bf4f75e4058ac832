namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: DistributedLoads.
    /// </summary>
    public class DistributedLoadsSection : PrintSection
    {
        public DistributedLoadsSection()
            : base("DistributedLoads", "DistributedLoadsList")
        {
        }

        public Section DistributedSection => this.DocSection;
    }
}
