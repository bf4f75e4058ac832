namespace Views.Windows
{
    using System.Windows;
    using System.Windows.Documents;

    /// <summary>
    /// Print preview of a document, printed from the viewer's print button.
    /// </summary>
    public partial class PrintWindow : Window
    {
        public PrintWindow(IDocumentPaginatorSource document, string title)
        {
            this.InitializeComponent();
            this.Title = title;
            this.documentViewer.Document = document;
        }
    }
}
