// Stands in for WPF's System.Windows.Media.Brushes under Mono, for the tests: one shared brush
// of each named colour the program uses.
namespace System.Windows.Media
{
    public sealed class Brushes
    {
        private static readonly SolidColorBrush BlackBrush = new SolidColorBrush(Colors.Black);

        private static readonly SolidColorBrush BlueBrush = new SolidColorBrush(Colors.Blue);

        private static readonly SolidColorBrush ForestGreenBrush = new SolidColorBrush(Colors.ForestGreen);

        private static readonly SolidColorBrush GreenBrush = new SolidColorBrush(Colors.Green);

        private static readonly SolidColorBrush OrangeBrush = new SolidColorBrush(Colors.Orange);

        private static readonly SolidColorBrush RedBrush = new SolidColorBrush(Colors.Red);

        private static readonly SolidColorBrush YellowBrush = new SolidColorBrush(Colors.Yellow);

        private Brushes()
        {
        }

        /// <summary>
        /// Each property gives one shared brush whose Color can still be set, changing it for every
        /// user; WPF's brushes are frozen and throw when changed.
        /// </summary>
        public static SolidColorBrush Black => BlackBrush;

        public static SolidColorBrush Blue => BlueBrush;

        public static SolidColorBrush ForestGreen => ForestGreenBrush;

        public static SolidColorBrush Green => GreenBrush;

        public static SolidColorBrush Orange => OrangeBrush;

        public static SolidColorBrush Red => RedBrush;

        public static SolidColorBrush Yellow => YellowBrush;
    }
}
