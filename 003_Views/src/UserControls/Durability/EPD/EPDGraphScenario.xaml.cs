namespace Views.UserControls.Durability.EPD
{
    using System.Windows.Controls;

    /// <summary>
    /// The EPD graph of the EPD tab's scenarios.
    /// </summary>
    public partial class EPDGraphScenario : UserControl
    {
        public EPDGraphScenario()
        {
            this.InitializeComponent();
        }
    }
}
