namespace Views.Windows.Shared
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : UserControl
    {
        public AboutWindow()
        {
            this.InitializeComponent();
        }
    }
}
