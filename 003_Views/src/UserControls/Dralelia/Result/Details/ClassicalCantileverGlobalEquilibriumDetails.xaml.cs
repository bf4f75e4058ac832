/*
 * Markup-only user control: the constructor calls the generated InitializeComponent, which parses
 * the paired XAML and creates its elements.
 */
namespace Views.UserControls.Dralelia.Result.Details {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ClassicalCantileverGlobalEquilibriumDetails.xaml
    /// </summary>
    public partial class ClassicalCantileverGlobalEquilibriumDetails : UserControl {
        public ClassicalCantileverGlobalEquilibriumDetails() {
            this.InitializeComponent();
        }
    }
}
