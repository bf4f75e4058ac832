/*
 * Loads the XAML-defined content of the DraleliaResultTab user control; the code-behind holds no
 * other logic.
 */
namespace Views.UserControls.Dralelia.Result
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaResultTab.xaml
    /// </summary>
    public partial class DraleliaResultTab : UserControl
    {
        public DraleliaResultTab()
        {
            this.InitializeComponent();
        }
    }
}
