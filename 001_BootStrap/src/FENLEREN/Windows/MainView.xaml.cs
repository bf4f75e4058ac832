namespace FENLEREN.Windows
{
    using System.Windows.Controls;

    /// <summary>
    /// The main window's content: the menu of the selected module and the Durability and
    /// Dralelia module views, the one selected shown.
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            this.InitializeComponent();
        }
    }
}
