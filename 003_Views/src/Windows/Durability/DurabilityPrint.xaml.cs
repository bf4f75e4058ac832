namespace Views.Windows.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DurabilityPrint.xaml
    /// </summary>
    public partial class DurabilityPrint : UserControl
    {
        public DurabilityPrint()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Prints what the dialog shows.
        /// </summary>
        private void Print_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(this.printContent, (this.DataContext as ViewModels.Shared.IHandleWindow)?.Title ?? string.Empty);
            }
        }
    }
}
