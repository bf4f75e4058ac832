/*
 * A UserControl whose code-behind only loads its XAML layout in the constructor.
 */
namespace Views.Windows.Dralelia
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DrawingCutOptionsWindow.xaml
    /// </summary>
    public partial class DrawingCutOptionsWindow : UserControl
    {
        public DrawingCutOptionsWindow()
        {
            this.InitializeComponent();
        }
    }
}
