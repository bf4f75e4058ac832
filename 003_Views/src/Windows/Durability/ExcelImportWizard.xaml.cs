namespace Views.Windows.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ExcelImportWizard.xaml
    /// </summary>
    public partial class ExcelImportWizard : UserControl
    {
        public ExcelImportWizard()
        {
            this.InitializeComponent();
        }
    }
}
