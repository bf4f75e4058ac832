/*
 * Loads the XAML-defined content of the AnchorCreationWizard user control; the code-behind holds
 * no other logic.
 */
namespace Views.Windows.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AnchorCreationWizard.xaml
    /// </summary>
    public partial class AnchorCreationWizard : UserControl
    {
        public AnchorCreationWizard()
        {
            this.InitializeComponent();
        }
    }
}
