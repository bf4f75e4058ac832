/*
 * User control holding no logic in code; its constructor merely instantiates the layout declared
 * in XAML.
 */
namespace Views.UserControls.Dralelia.Loads
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaLoadsTab.xaml
    /// </summary>
    public partial class DraleliaLoadsTab : UserControl
    {
        public DraleliaLoadsTab()
        {
            this.InitializeComponent();
        }
    }
}
