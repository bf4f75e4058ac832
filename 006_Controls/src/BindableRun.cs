/*
 * Lets a Run's text be set through the BoundText dependency property, whose change callback copies
 * each new value into Text.
 */
using System.Windows;
using System.Windows.Documents;

namespace Controls
{

    public class BindableRun : Run
    {
        public static readonly DependencyProperty BoundTextProperty =
 DependencyProperty.Register("BoundText", typeof(string), typeof(BindableRun),
                new PropertyMetadata(OnBoundTextChanged));

        /// <summary>
        /// Copying runs one way only: later edits to Text are not written back to BoundText.
        /// </summary>
        private static void OnBoundTextChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
             => ((Run)d).Text = (string)e.NewValue;

        public string BoundText
        {
            get { return (string)GetValue(BoundTextProperty); }
            set { SetValue(BoundTextProperty, value); }
        }
    }
}
