/*
 * Markup-driven user control; constructing it loads the XAML through InitializeComponent and
 * nothing more.
 */
namespace Views.UserControls.Durability {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EPDTab.xaml
    /// </summary>
    public partial class EPDTab : UserControl {
        #region constructors

        public EPDTab() {
            this.InitializeComponent();
        }

        #endregion
    }
}
