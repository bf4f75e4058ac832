namespace Views.Printing
{
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Threading;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight.Messaging;

    using Views.Windows;

    /// <summary>
    /// How the program prints a report: a flow document, paged by <see cref="DocumentPaginatorWrapper"/>,
    /// written to the XPS preview file and shown in the <see cref="PrintWindow"/>, which prints it.
    /// </summary>
    public static class PrintPreview
    {
        /// <summary>
        /// Fills a new flow document with <paramref name="addBlocks"/>, lays it out
        /// <paramref name="pagesPerSheet"/> pages a sheet and shows the preview.
        /// </summary>
        public static void Show(Action<FlowDocument> addBlocks, int pagesPerSheet)
        {
            try
            {
                // The path is relative to the working directory. The old file is removed so the
                // new package starts empty rather than opening the previous preview's contents.
                if (System.IO.File.Exists("printPreview.xps"))
                {
                    System.IO.File.Delete("printPreview.xps");
                }

                using (var xpsDocument = new XpsDocument("printPreview.xps", System.IO.FileAccess.ReadWrite))
                {
                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                    // Define a Flow Document
                    var flowToPrint = new FlowDocument();
                    addBlocks(flowToPrint);

                    // Permet de forcer l'impression de tous les résultats rendues non figées.
                    Dispatcher.CurrentDispatcher.Invoke(
                        DispatcherPriority.SystemIdle,
                        new DispatcherOperationCallback(delegate { return null; }),
                        null);

                    flowToPrint.PagePadding = new Thickness(24);
                    // An infinite column width keeps the FlowDocument in one column; otherwise it
                    // would split a wide page into several columns.
                    flowToPrint.ColumnWidth = double.PositiveInfinity;

                    // Try to reconstitute the paging to pagesPerSheet pages by sheet
                    var paginator = new DocumentPaginatorWrapper(
                        ((IDocumentPaginatorSource)flowToPrint).DocumentPaginator,
                        new Size(800, 1120),
                        new Size(10, 10),
                        pagesPerSheet);

                    writer.Write(paginator);

                    // The preview reads from the open package, so it is shown inside the using
                    // block and the document is only disposed after the dialog closes.
                    var printWindow = new PrintWindow(xpsDocument.GetFixedDocumentSequence(), string.Empty);
                    printWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building, writing or previewing is logged and reported through
                // the messenger, and the click handler returns normally. A partly written preview
                // file may remain on disk.
                Common.Logging.Logging.Error("Error printing: " + ex);
                ServiceLocator.Current.GetInstance<IMessenger>()
                    .Send(
                        new Common.Messages.OnErrorDialogMessage(
                            Common.Language.LanguageProvider.Get("PrintError"),
                            null));
            }
        }
    }
}
