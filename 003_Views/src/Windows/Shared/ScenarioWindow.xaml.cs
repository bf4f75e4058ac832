namespace Views.Windows.Shared
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ScenarioWindow.xaml
    /// </summary>
    public partial class ScenarioWindow : UserControl
    {
        public ScenarioWindow()
        {
            this.InitializeComponent();
        }
    }
}
