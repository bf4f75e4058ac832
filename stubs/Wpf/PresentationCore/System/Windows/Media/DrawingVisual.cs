// Stands in for WPF's System.Windows.Media.DrawingVisual, DrawingContext, Pen and VisualBrush
// under Mono, for the tests: the drawing calls are accepted and nothing is drawn.
namespace System.Windows.Media
{
    public class DrawingVisual : Visual
    {
        public DrawingContext RenderOpen()
        {
            return new DrawingContext();
        }
    }

    public class DrawingContext : IDisposable
    {
        internal DrawingContext()
        {
        }

        public void DrawRectangle(Brush brush, Pen pen, Rect rectangle)
        {
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class Pen : DependencyObject
    {
    }

    public sealed class VisualBrush : Brush
    {
        public VisualBrush(Visual visual)
        {
            Visual = visual;
        }

        public Visual Visual { get; set; }
    }
}
