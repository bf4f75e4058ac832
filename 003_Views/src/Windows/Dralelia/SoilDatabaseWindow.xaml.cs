namespace Views.Windows.Dralelia
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SoilDatabaseWindow.xaml
    /// </summary>
    public partial class SoilDatabaseWindow : UserControl
    {
        public SoilDatabaseWindow()
        {
            this.InitializeComponent();
        }
    }
}
