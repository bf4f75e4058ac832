// Stands in for WPF's System.Windows.Media.PixelFormat and PixelFormats under Mono, for the
// tests: a pixel format is its bits per pixel.
namespace System.Windows.Media
{
    public struct PixelFormat
    {
        internal PixelFormat(int bitsPerPixel)
        {
            BitsPerPixel = bitsPerPixel;
        }

        public int BitsPerPixel { get; }
    }

    public static class PixelFormats
    {
        public static PixelFormat Pbgra32 => new PixelFormat(32);
    }
}
