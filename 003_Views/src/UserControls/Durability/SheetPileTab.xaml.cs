namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SheetPileTab.xaml
    /// </summary>
    public partial class SheetPileTab : UserControl
    {
        /// <summary>
        /// Named elements from the XAML stay null until InitializeComponent has run.
        /// </summary>
        public SheetPileTab()
        {
            this.InitializeComponent();
        }
    }
}
