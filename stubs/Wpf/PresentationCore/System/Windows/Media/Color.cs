// Stands in for WPF's System.Windows.Media.Color under Mono, for the tests: an sRGB colour
// with its alpha, red, green and blue bytes.
namespace System.Windows.Media
{
    public struct Color : IEquatable<Color>
    {
        /// <summary>
        /// Only the four sRGB bytes are held; WPF's Color also carries the scRGB values (ScA, ScR,
        /// ScG, ScB) and a colour context.
        /// </summary>
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return FromArgb(255, r, g, b);
        }

        public bool Equals(Color color)
        {
            return A == color.A && R == color.R && G == color.G && B == color.B;
        }

        public override bool Equals(object o)
        {
            return o is Color color && Equals(color);
        }

        public override int GetHashCode()
        {
            return (A << 24) | (R << 16) | (G << 8) | B;
        }

        public static bool operator ==(Color color1, Color color2)
        {
            return color1.Equals(color2);
        }

        public static bool operator !=(Color color1, Color color2)
        {
            return !color1.Equals(color2);
        }

        public override string ToString()
        {
            return ToString(null);
        }

        public string ToString(IFormatProvider provider)
        {
            return string.Format(provider, "#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }
}
