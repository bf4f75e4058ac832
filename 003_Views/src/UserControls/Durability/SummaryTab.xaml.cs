/*
 * User control whose constructor only loads its paired XAML layout.
 */
namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    public partial class SummaryTab : UserControl
    {
        public SummaryTab()
        {
            this.InitializeComponent();
        }
    }
}
