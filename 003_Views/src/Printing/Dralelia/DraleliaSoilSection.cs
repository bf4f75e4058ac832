namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Soil.
    /// </summary>
    public class DraleliaSoilSection : PrintSection
    {
        public DraleliaSoilSection()
            : base("Soil", "SoilType", "FrontGroundLevel", "BackGroundLevel", "FrontSoilLayerList", "BackSoilLayerList")
        {
        }

        public Section SoilDocSection => this.DocSection;
    }
}
