namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// The view of both sheet pile pickers (sheet pile tab and charts tab); its layout is XAML.
    /// </summary>
    public partial class SheetPilePicker : UserControl
    {
        public SheetPilePicker()
        {
            this.InitializeComponent();
        }
    }
}
