namespace Views.Drawing.Dralelia
{
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// One path of a drawing object: the geometry and colour it is drawn with, and the ones it
    /// takes while the element is hovered. The WPF <see cref="Path"/> is built once and styled by
    /// <see cref="DrawingObject{T}"/>.
    /// </summary>
    public class ReactivePath
    {
        private Geometry _geometryOnSelection;
        private Brush _colorOnSelection;

        public ReactivePath()
        {
            Shape = new Path();
        }

        /// <summary>
        /// The path placed on the canvas.
        /// </summary>
        public Path Shape { get; }

        public Geometry Geometry { get; set; }

        /// <summary>
        /// Geometry shown on hover; the normal geometry when none is given.
        /// </summary>
        public Geometry GeometryOnSelection
        {
            get => _geometryOnSelection ?? Geometry;
            set => _geometryOnSelection = value;
        }

        public Brush Color { get; set; } = Brushes.Black;

        /// <summary>
        /// Colour shown on hover; the normal colour when none is given.
        /// </summary>
        public Brush ColorOnSelection
        {
            get => _colorOnSelection ?? Color;
            set => _colorOnSelection = value;
        }

        public double Thickness { get; set; } = 1;

        public double ThicknessOnSelection { get; set; } = 2;
    }
}
