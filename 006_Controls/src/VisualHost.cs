/*
 * Shows one Visual object inside the element tree by reporting it as the element's only visual
 * child.
 */
using System.Windows;
using System.Windows.Media;

namespace Controls
{
    public class VisualHost : FrameworkElement
    {
        public Visual Visual
        {
            get { return (Visual)GetValue(VisualProperty); }
            set { this.SetValue(VisualProperty, value); }
        }

        public static readonly DependencyProperty VisualProperty =
            DependencyProperty.Register(nameof(Visual), typeof(Visual), typeof(VisualHost));

        /// <summary>
        /// The Visual counts as a child only when one is set.
        /// </summary>
        protected override int VisualChildrenCount => this.Visual == null ? 0 : 1;

        protected override Visual GetVisualChild(int index)
        {
            return Visual;
        }
    }
}
