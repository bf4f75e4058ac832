/*
 * Code-behind of the project tab, which only builds its XAML layout.
 */
namespace Views.UserControls.Dralelia.Project
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaProjectTab.xaml
    /// </summary>
    public partial class DraleliaProjectTab : UserControl
    {
        public DraleliaProjectTab()
        {
            this.InitializeComponent();
        }
    }
}
