namespace Views.UserControls.Dralelia.Soil
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaSoilTab.xaml
    /// </summary>
    public partial class DraleliaSoilTab : UserControl
    {
        public DraleliaSoilTab()
        {
            this.InitializeComponent();
        }
    }
}
