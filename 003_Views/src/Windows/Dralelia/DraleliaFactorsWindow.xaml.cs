/*
 * Loads the XAML-defined content of the DraleliaFactorsWindow user control; the code-behind holds
 * no other logic.
 */
namespace Views.Windows.Dralelia
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaFactorsWindow.xaml
    /// </summary>
    public partial class DraleliaFactorsWindow : UserControl
    {
        public DraleliaFactorsWindow()
        {
            this.InitializeComponent();
        }
    }
}
