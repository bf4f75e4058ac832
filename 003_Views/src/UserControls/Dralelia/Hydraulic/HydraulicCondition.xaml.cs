/*
 * Plain WPF user control without code-behind logic.
 */
namespace Views.UserControls.Dralelia.Hydraulic
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HydraulicCondition.xaml
    /// </summary>
    public partial class HydraulicCondition : UserControl
    {
        public HydraulicCondition()
        {
            // Builds the element tree from the XAML; it must run before any named element is
            // touched.
            this.InitializeComponent();
        }
    }
}
