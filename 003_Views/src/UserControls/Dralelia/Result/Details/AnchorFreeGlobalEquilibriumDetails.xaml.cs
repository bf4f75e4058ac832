/*
 * WPF user control whose whole content is declared in XAML, which the constructor loads once
 * through InitializeComponent.
 */
namespace Views.UserControls.Dralelia.Result.Details {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AnchorFreeGlobalEquilibriumDetails.xaml
    /// </summary>
    public partial class AnchorFreeGlobalEquilibriumDetails : UserControl {
        public AnchorFreeGlobalEquilibriumDetails() {
            this.InitializeComponent();
        }
    }
}
