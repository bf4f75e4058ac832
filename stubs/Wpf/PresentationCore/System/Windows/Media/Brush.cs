// Stands in for WPF's System.Windows.Media.Brush and SolidColorBrush under Mono, for the
// tests: a brush is only the colour it paints with.
namespace System.Windows.Media
{
    public abstract class Brush : DependencyObject
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public override string ToString()
        {
            return Color.ToString();
        }
    }
}
