/*
 * Grid column that collapses to zero width while Visible is false and gets its assigned widths
 * back when Visible becomes true again, by coercing Width and MinWidth rather than overwriting
 * them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Controls
{
    public class ColumnDefinitionExtended : ColumnDefinition
    {
        public static readonly DependencyProperty VisibleProperty;

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        static ColumnDefinitionExtended()
        {
            VisibleProperty = DependencyProperty.Register
            (
                "Visible",
                typeof(bool),
                typeof(ColumnDefinitionExtended),
                new PropertyMetadata(true, OnVisibleChanged)
            );

            // Coercion keeps the assigned Width as the base value, so a hidden column set to 2*
            // returns to 2* when shown; the default for this type becomes 1*.
            ColumnDefinition.WidthProperty.OverrideMetadata
            (
                typeof(ColumnDefinitionExtended),
                new FrameworkPropertyMetadata
                (
                    new GridLength(1, GridUnitType.Star),
                    null,
                    new CoerceValueCallback(CoerceWidth)
               )
           );

            // MinWidth needs coercing too, since a nonzero minimum would otherwise keep a hidden
            // column open.
            ColumnDefinition.MinWidthProperty.OverrideMetadata
           (
               typeof(ColumnDefinitionExtended),
               new FrameworkPropertyMetadata
               (
                    0d,
                    null,
                    new CoerceValueCallback(CoerceMinWidth)
               )
           );
        }
        public static void SetVisible(DependencyObject obj, bool nVisible)
        {
            obj.SetValue(VisibleProperty, nVisible);
        }

        public static bool GetVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(VisibleProperty);
        }
        /// <summary>
        /// WPF coerces only when the coerced property itself changes or CoerceValue is called, so
        /// toggling Visible must re-coerce both widths here.
        /// </summary>
        private static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            obj.CoerceValue(ColumnDefinition.WidthProperty);
            obj.CoerceValue(ColumnDefinition.MinWidthProperty);
        }

        /// <summary>
        /// The cast holds because this callback is attached only through metadata overridden for
        /// ColumnDefinitionExtended; GridLength(0) is a zero-pixel width.
        /// </summary>
        private static object CoerceWidth(DependencyObject obj, object nValue)
        {
            if (!((ColumnDefinitionExtended)obj).Visible)
            {
                return new GridLength(0);
            }
            return nValue;
        }

        private static object CoerceMinWidth(DependencyObject obj, object nValue)
        {
            if (!((ColumnDefinitionExtended)obj).Visible)
            {
                return 0d;
            }
            return nValue;
        }
    }
}
