namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ResultsTab.xaml
    /// </summary>
    public partial class ResultsTab : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the declared XAML layout; there is no other code-behind logic.
        /// </summary>
        public ResultsTab()
        {
            this.InitializeComponent();
        }
    }
}
