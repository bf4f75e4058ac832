/*
 * Code-behind carrying no logic; creating the control runs InitializeComponent, which builds the
 * elements defined in the matching XAML.
 */
namespace Views.UserControls.Dralelia.Result.Details {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EurocodeCantileverGlobalEquilibriumDetails.xaml
    /// </summary>
    public partial class EurocodeCantileverGlobalEquilibriumDetails : UserControl {
        public EurocodeCantileverGlobalEquilibriumDetails() {
            this.InitializeComponent();
        }
    }
}
