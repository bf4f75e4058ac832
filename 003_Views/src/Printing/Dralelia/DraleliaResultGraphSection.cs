namespace Views.Printing.Dralelia
{
    using System.Windows.Controls;
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: the image of a result case's graph.
    /// </summary>
    public class DraleliaResultGraphSection : PrintSection
    {
        public DraleliaResultGraphSection()
            : base("Results", "ResultCaseName", "CombinationName")
        {
            this.DrawingImage = this.AddImage();
        }

        public Section GraphResultDrawingSection => this.DocSection;

        public Image DrawingImage { get; }
    }
}
