/*
 * Attached property that fills a TextBlock with runs built from a string in which square brackets
 * mark subscript text. The runs are rebuilt each time the value changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Controls
{
    public static class TextBlockHelper
    {
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached("FormattedText", typeof(string), typeof(TextBlockHelper),
                                                new UIPropertyMetadata("", FormattedTextChanged));

        public static string GetFormattedText(DependencyObject obj)
        {
            return (string)obj.GetValue(FormattedTextProperty);
        }

        public static void SetFormattedText(DependencyObject obj, string value)
        {
            obj.SetValue(FormattedTextProperty, value);
        }

        private static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var value = e.NewValue as string;

            var tb = sender as TextBlock;
            if (tb != null)
            {
                // Existing inlines are cleared first so that a new value replaces the previous
                // runs instead of being appended to them; targets other than TextBlock are
                // ignored.
                tb.Inlines.Clear();
                Process(tb, value);
            }
        }

        private static void Process(TextBlock tb, string value)
        {
            if (value == null)
                return;

            // Splitting on both brackets puts the bracketed parts at odd indexes: "H[2]O" gives
            // ["H", "2", "O"], so "2" becomes an 11-point subscript. Brackets are not paired, so
            // "a]b" also subscripts "b", and "[x]" yields empty runs around "x".
            string[] splits = value.Split(new[] { '[', ']' });

            for (int i = 0; i < splits.Length; i++)
            {
                string text = splits[i];
                var run = new Run();
                run.Text = text;
                if (i % 2 != 0) // is odd?
                {
                    run.BaselineAlignment = BaselineAlignment.Subscript;
                    run.FontSize = 11;
                }
                tb.Inlines.Add(run);
            }
        }
    }
}
