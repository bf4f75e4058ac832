namespace Views.Printing
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Linq;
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
                value.SetBinding(Run.TextProperty, Values("{0}", path));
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
        /// Adds a line for each item of the list at the path, giving the values at the item paths.
        /// </summary>
        protected void AddList(string path, params string[] itemPaths)
        {
            var line = new FrameworkElementFactory(typeof(TextBlock));
            line.SetBinding(TextBlock.TextProperty, Values(string.Join(", ", itemPaths.Select((p, i) => p + ": {" + i + "}")), itemPaths));
            var list = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = line } };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(path) { Mode = BindingMode.OneWay });
            this.DocSection.Blocks.Add(new Paragraph(new Run(path + ":")) { Margin = new Thickness(0) });
            this.DocSection.Blocks.Add(new BlockUIContainer(list));
        }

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

        /// <summary>
        /// Binds to the values at the paths, written in the format; a value that is a list (e.g. a
        /// row of a table) is written as its items separated by commas.
        /// </summary>
        private static MultiBinding Values(string format, params string[] paths)
        {
            var values = new MultiBinding { Converter = new ListFormat(), ConverterParameter = format, Mode = BindingMode.OneWay };
            foreach (string path in paths)
            {
                values.Bindings.Add(new Binding(path) { Mode = BindingMode.OneWay });
            }

            return values;
        }

        /// <summary>
        /// Writes the values in the format given as parameter, a list as its items separated by commas
        /// and a value not found (unset) as nothing.
        /// </summary>
        private class ListFormat : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
                string.Format(culture, (string)parameter, values.Select(v => v == DependencyProperty.UnsetValue ? null : v is IEnumerable items && !(v is string) ? string.Join(", ", items.Cast<object>()) : v).ToArray());

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }
    }
}
