/*
 * WPF user control implemented purely in markup; the constructor's only job is to load that XAML
 * through InitializeComponent.
 */
namespace Views.UserControls.Dralelia.Result.Details {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EurocodeCantileverCounterPassiveReactionDetails.xaml
    /// </summary>
    public partial class EurocodeCantileverCounterPassiveReactionDetails : UserControl {
        public EurocodeCantileverCounterPassiveReactionDetails() {
            this.InitializeComponent();
        }
    }
}
