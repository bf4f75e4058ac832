/*
 * Partial user control that only loads its XAML layout; the generated InitializeComponent builds
 * the visual tree when the control is constructed.
 */
namespace Views.UserControls.Dralelia.Result.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AnchorFixedGlobalEquilibriumDetails.xaml
    /// </summary>
    public partial class AnchorFixedGlobalEquilibriumDetails : UserControl
    {
        public AnchorFixedGlobalEquilibriumDetails()
        {
            this.InitializeComponent();
        }
    }
}
