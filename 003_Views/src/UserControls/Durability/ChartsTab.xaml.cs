namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ChartsTab.xaml
    /// </summary>
    public partial class ChartsTab : UserControl
    {
        public ChartsTab()
        {
            this.InitializeComponent();
        }
    }
}
