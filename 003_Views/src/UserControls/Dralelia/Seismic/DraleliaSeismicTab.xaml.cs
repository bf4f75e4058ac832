/*
 * Code-behind of the seismic tab, which only builds its XAML layout.
 */
namespace Views.UserControls.Dralelia.Seismic
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaSeismicTab.xaml
    /// </summary>
    public partial class DraleliaSeismicTab : UserControl
    {
        public DraleliaSeismicTab()
        {
            this.InitializeComponent();
        }
    }
}
