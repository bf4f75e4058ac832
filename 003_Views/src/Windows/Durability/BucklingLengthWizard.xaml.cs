/*
 * Loads the XAML-defined content of the BucklingLengthWizard user control; the code-behind holds
 * no other logic.
 */
namespace Views.Windows.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BucklingLengthWizard.xaml
    /// </summary>
    public partial class BucklingLengthWizard : UserControl
    {
        public BucklingLengthWizard()
        {
            this.InitializeComponent();
        }
    }
}
