namespace Views.Drawing.Dralelia
{
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// A label of the drawing cut that carries its own canvas position. Its font size follows the
    /// scenario's font enlargement (in percent) from the start, so that measuring it before it is
    /// styled gives the size it is drawn at.
    /// </summary>
    public class PositionableTextBlock : TextBlock
    {
        public PositionableTextBlock(double fontEnlargement)
        {
            FontFamily = new FontFamily("Arial");
            FontSize = !double.IsNaN(fontEnlargement) && fontEnlargement > 0
                           ? DrawingUtils.DrawingFontSize * fontEnlargement / 100.0
                           : DrawingUtils.DrawingFontSize;
        }

        /// <summary>
        /// Left position on the canvas.
        /// </summary>
        public double X
        {
            get => Canvas.GetLeft(this);
            set => Canvas.SetLeft(this, value);
        }

        /// <summary>
        /// Top position on the canvas.
        /// </summary>
        public double Y
        {
            get => Canvas.GetTop(this);
            set => Canvas.SetTop(this, value);
        }
    }
}
