namespace Views.UserControls.Durability.EPD
{
    using System.Windows.Controls;

    /// <summary>
    /// The EPD graph: the series of the graph comparison, each with its values.
    /// </summary>
    public partial class EPDGraph : UserControl
    {
        public EPDGraph()
        {
            this.InitializeComponent();
        }
    }
}
