// Stands in for WPF's System.Windows.Media.Colors under Mono, for the tests: the named colours
// the program uses, with their real values.
namespace System.Windows.Media
{
    public sealed class Colors
    {
        private Colors()
        {
        }

        public static Color Black => Color.FromArgb(0xFF, 0x00, 0x00, 0x00);

        public static Color Blue => Color.FromArgb(0xFF, 0x00, 0x00, 0xFF);

        public static Color ForestGreen => Color.FromArgb(0xFF, 0x22, 0x8B, 0x22);

        public static Color Green => Color.FromArgb(0xFF, 0x00, 0x80, 0x00);

        public static Color Orange => Color.FromArgb(0xFF, 0xFF, 0xA5, 0x00);

        public static Color Red => Color.FromArgb(0xFF, 0xFF, 0x00, 0x00);

        public static Color Yellow => Color.FromArgb(0xFF, 0xFF, 0xFF, 0x00);
    }
}
