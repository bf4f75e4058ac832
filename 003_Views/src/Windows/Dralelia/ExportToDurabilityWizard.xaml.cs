/*
 * A UserControl whose code-behind only builds the wizard's XAML layout in the constructor.
 */
namespace Views.Windows.Dralelia
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ExportToDurabilityWizard.xaml
    /// </summary>
    public partial class ExportToDurabilityWizard : UserControl
    {
        public ExportToDurabilityWizard()
        {
            this.InitializeComponent();
        }
    }
}
