/*
 * WPF user control defined in XAML; its constructor loads that markup and does nothing else.
 */
namespace Views.UserControls.Durability {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CorrosionTab.xaml
    /// </summary>
    public partial class CorrosionTab : UserControl {
        #region constructors

        public CorrosionTab() {
            this.InitializeComponent();
        }

        #endregion
    }
}
