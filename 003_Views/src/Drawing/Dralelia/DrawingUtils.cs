/*
 * Holds shared drawing constants: default wall position values, the label font size and one brush
 * per kind of drawn item, such as earth pressure methods, loads, anchors and the sheet pile
 * bottom.
 */
namespace Views.Drawing.Dralelia
{
    using System.Windows.Media;

    public static class DrawingUtils
    {
        public const double DefaultWallX = 10d;

        public const double DefaultWallMinZ = -2;

        public static readonly SolidColorBrush CaquotColor = Brushes.Red;

        public static readonly SolidColorBrush BoussinesqColor = Brushes.DarkOrange;

        public static readonly SolidColorBrush HydraulicColor = Brushes.Blue;

        public static readonly SolidColorBrush WaveLoadsColor = Brushes.DarkBlue;

        public static readonly SolidColorBrush LinearLoadsColor = Brushes.Green;

        public static readonly SolidColorBrush DistributedLoadsColor = Brushes.DarkMagenta;

        public static readonly SolidColorBrush AnchorColor = Brushes.Brown;

        public static readonly SolidColorBrush AnchorSecondColor = Brushes.DarkGray;

        /// <summary>
        /// This brush is built from explicit ARGB bytes rather than taken from a predefined brush.
        /// </summary>
        public static SolidColorBrush SheetPileBottomSlsColor = new SolidColorBrush(Color.FromArgb(255, 255, 070, 013));

        public static readonly int DrawingFontSize = 12;
    }
}
