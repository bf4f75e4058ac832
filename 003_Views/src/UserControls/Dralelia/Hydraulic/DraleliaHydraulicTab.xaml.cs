/*
 * WPF user control whose code-behind adds no behavior; the constructor just loads the paired XAML
 * markup.
 */
namespace Views.UserControls.Dralelia.Hydraulic {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaHydraulicTab.xaml
    /// </summary>
    public partial class DraleliaHydraulicTab : UserControl {
        public DraleliaHydraulicTab() {
            this.InitializeComponent();
        }
    }
}
