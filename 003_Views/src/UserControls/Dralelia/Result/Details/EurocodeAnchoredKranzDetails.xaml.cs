/*
 * User control with no code-behind behavior; constructing it loads the associated XAML layout
 * through InitializeComponent.
 */
namespace Views.UserControls.Dralelia.Result.Details {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EurocodeAnchoredKranzDetails.xaml
    /// </summary>
    public partial class EurocodeAnchoredKranzDetails : UserControl {
        public EurocodeAnchoredKranzDetails() {
            this.InitializeComponent();
        }
    }
}
