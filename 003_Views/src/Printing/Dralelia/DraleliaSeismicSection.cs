/*
 * Prints the SeismicConditions section. The title is the translated key, or the key itself when
 * the lookup gives null, followed by a line per path such as Kh.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: SeismicConditions.
    /// </summary>
    public class DraleliaSeismicSection : PrintSection
    {
        public DraleliaSeismicSection()
            : base("SeismicConditions", "CalculationMethodName", "Kh", "Kv", "ThetaLeftUp", "ThetaLeftDown", "ThetaRightUp", "ThetaRightDown", "InertialForceWallEquilibrium")
        {
        }

        public Section SeismicSection => this.DocSection;
    }
}
