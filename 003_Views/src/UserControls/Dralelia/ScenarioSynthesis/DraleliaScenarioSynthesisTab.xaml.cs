/*
 * Code-behind of the scenario synthesis tab. The constructor only loads the XAML; nothing else
 * runs here.
 */
namespace Views.UserControls.Dralelia.ScenarioSynthesis
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaScenarioSynthesisTab.xaml
    /// </summary>
    public partial class DraleliaScenarioSynthesisTab : UserControl
    {
        public DraleliaScenarioSynthesisTab()
        {
            this.InitializeComponent();
        }
    }
}
