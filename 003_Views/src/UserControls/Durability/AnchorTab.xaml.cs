/*
 * User control whose code-behind only loads its XAML layout; the constructor does no other setup.
 */
namespace Views.UserControls.Durability
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AnchorTab.xaml
    /// </summary>
    public partial class AnchorTab : UserControl
    {
        #region constructors

        public AnchorTab()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
