namespace Views.Printing
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;

    using Common.Language;

    /// <summary>
    /// A part of a printed report: a flow document holding one section with a title and a line per
    /// value, each bound to the property path of the section's data context. The printing code
    /// sets the data context of the section and moves its blocks into the report.
    /// </summary>
    public abstract class PrintSection : UserControl
    {
        protected PrintSection(string titleKey, params string[] paths)
        {
            this.FlowDoc = new FlowDocument();
            this.DocSection = new Section();
            this.DocSection.Blocks.Add(new Paragraph(new Run(LanguageProvider.Get(titleKey) ?? titleKey)) { FontWeight = FontWeights.Bold, FontSize = 16 });
            foreach (string path in paths)
            {
                var value = new Run();
                value.SetBinding(Run.TextProperty, new Binding(path) { Mode = BindingMode.OneWay });
                var line = new Paragraph(new Run(path + ": ")) { Margin = new Thickness(0) };
                line.Inlines.Add(value);
                this.DocSection.Blocks.Add(line);
            }

            this.FlowDoc.Blocks.Add(this.DocSection);
            this.Content = new FlowDocumentScrollViewer { Document = this.FlowDoc };
        }

        /// <summary>
        /// The document the section's blocks are taken from.
        /// </summary>
        public FlowDocument FlowDoc { get; }

        /// <summary>
        /// The section whose data context gives the printed values.
        /// </summary>
        protected Section DocSection { get; }

        /// <summary>
        /// Adds an image block to the section and returns the image.
        /// </summary>
        protected Image AddImage(Border host = null)
        {
            var image = new Image();
            if (host != null)
            {
                host.Child = image;
                this.DocSection.Blocks.Add(new BlockUIContainer(host));
            }
            else
            {
                this.DocSection.Blocks.Add(new BlockUIContainer(image));
            }

            return image;
        }
    }
}
