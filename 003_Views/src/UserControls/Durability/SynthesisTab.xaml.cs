namespace Views.UserControls.Durability {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SynthesisTab.xaml
    /// </summary>
    public partial class SynthesisTab : UserControl {
        /// <summary>
        /// The synthesis view is entirely XAML; this constructor only loads it.
        /// </summary>
        public SynthesisTab() {
            this.InitializeComponent();
        }
    }
}
