namespace Views.UserControls.Dralelia
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DraleliaModule.xaml: the Dralelia module with its tabs and its
    /// drawing cut.
    /// </summary>
    public partial class DraleliaModule : UserControl
    {
        public DraleliaModule()
        {
            this.InitializeComponent();
        }
    }
}
