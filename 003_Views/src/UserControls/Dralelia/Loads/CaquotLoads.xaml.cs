namespace Views.UserControls.Dralelia.Loads
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CaquotLoads.xaml
    /// </summary>
    public partial class CaquotLoads : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the declared XAML layout; no further setup happens here.
        /// </summary>
        public CaquotLoads()
        {
            this.InitializeComponent();
        }
    }
}
