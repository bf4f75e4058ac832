namespace Views.Printing.Dralelia
{
    using System.Windows.Controls;
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: the image of the scenario's cross-section, in a box
    /// whose size is the size of the drawing.
    /// </summary>
    public class DraleliaCrossSectionDrawingSection : PrintSection
    {
        public DraleliaCrossSectionDrawingSection()
            : base("DrawingCut")
        {
            this.box = new Border { Width = 700, Height = 900 };
            this.DrawingImage = this.AddImage(this.box);
        }

        public Border box { get; }

        public Image DrawingImage { get; }
    }
}
