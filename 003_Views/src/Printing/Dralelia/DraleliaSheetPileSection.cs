/*
 * Prints the SheetPile section from the SheetPileTab paths. A path missing from the data context
 * leaves its line's value blank, because unset values are formatted as nothing.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: SheetPile.
    /// </summary>
    public class DraleliaSheetPileSection : PrintSection
    {
        public DraleliaSheetPileSection()
            : base("SheetPile", "SheetPileTab.SectionName", "SheetPileTab.ZTop", "SheetPileTab.Lambda", "SheetPileTab.BetaD", "SheetPileTab.EarthSupportName", "SheetPileTab.HzmAzRatio")
        {
        }

        public Section SheetPileDocSection => this.DocSection;
    }
}
