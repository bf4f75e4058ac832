/*
 * Code-behind of the sheet pile tab. Its constructor does no more than load the XAML.
 */
namespace Views.UserControls.Dralelia.SheetPile
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaSheetPileTab.xaml
    /// </summary>
    public partial class DraleliaSheetPileTab : UserControl
    {
        public DraleliaSheetPileTab()
        {
            this.InitializeComponent();
        }
    }
}
