/*
 * Prints the Soil section: a line per front and back ground level value, then both soil layer
 * lists, each as a heading followed by a line per layer.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Soil.
    /// </summary>
    public class DraleliaSoilSection : PrintSection
    {
        public DraleliaSoilSection()
            : base("Soil", "SoilType", "FrontGroundLevel.NglTypeName", "FrontGroundLevel.Z0", "FrontGroundLevel.Z1", "FrontGroundLevel.A", "FrontGroundLevel.B", "FrontGroundLevel.Beta", "FrontGroundLevel.DeltaA", "BackGroundLevel.NglTypeName", "BackGroundLevel.Z0", "BackGroundLevel.Z1", "BackGroundLevel.A", "BackGroundLevel.B", "BackGroundLevel.Beta", "BackGroundLevel.DeltaA")
        {
            // Each layer prints as "Number: {0}, Name: {1}, ..." filled from its own item paths.
            // Front layers come before back ones, in the order they are added.
            this.AddList("FrontSoilLayerList.ItemList", "Number", "Name", "ZTop", "Gamma", "GammaPrime", "PhiK", "CK");
            this.AddList("BackSoilLayerList.ItemList", "Number", "Name", "ZTop", "Gamma", "GammaPrime", "PhiK", "CK");
        }

        public Section SoilDocSection => this.DocSection;
    }
}
