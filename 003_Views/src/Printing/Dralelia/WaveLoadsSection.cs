/*
 * Prints the WaveLoads section. Every value is read from the WaveLoads object of the data context,
 * with one line per path in the order given.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: WaveLoads.
    /// </summary>
    public class WaveLoadsSection : PrintSection
    {
        public WaveLoadsSection()
            : base("WaveLoads", "WaveLoads.ZSeaBed", "WaveLoads.T", "WaveLoads.H", "WaveLoads.Theta", "WaveLoads.D", "WaveLoads.L", "WaveLoads.Delta0", "WaveLoads.Alpha", "WaveLoads.P1", "WaveLoads.P2", "WaveLoads.P3")
        {
        }

        public Section WaveSection => this.DocSection;
    }
}
