namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Durability.xaml
    /// </summary>
    public partial class Durability : UserControl
    {
        /// <summary>
        /// InitializeComponent loads this control's XAML layout; nothing else happens at
        /// construction.
        /// </summary>
        public Durability()
        {
            this.InitializeComponent();
        }
    }
}
