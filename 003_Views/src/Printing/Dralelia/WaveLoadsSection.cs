namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: WaveLoads.
    /// </summary>
    public class WaveLoadsSection : PrintSection
    {
        public WaveLoadsSection()
            : base("WaveLoads", "WaveLoads")
        {
        }

        public Section WaveSection => this.DocSection;
    }
}
