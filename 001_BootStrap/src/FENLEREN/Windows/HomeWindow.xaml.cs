namespace FENLEREN.Windows
{
    using System.Windows;

    /// <summary>
    /// The home window: module and language, bound to the home view model.
    /// </summary>
    public partial class HomeWindow : Window
    {
        public HomeWindow()
        {
            this.InitializeComponent();
        }
    }
}
