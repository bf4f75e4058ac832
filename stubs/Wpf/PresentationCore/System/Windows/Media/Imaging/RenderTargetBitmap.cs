// Stands in for WPF's System.Windows.Media.Imaging.RenderTargetBitmap under Mono, for the tests:
// a bitmap of the given size that stays blank, since nothing is rendered.
namespace System.Windows.Media.Imaging
{
    public sealed class RenderTargetBitmap : BitmapSource
    {
        public RenderTargetBitmap(int pixelWidth, int pixelHeight, double dpiX, double dpiY, PixelFormat pixelFormat)
        {
            if (pixelWidth <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(pixelWidth));
            }

            if (pixelHeight <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(pixelHeight));
            }

            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
        }

        public void Render(Visual visual)
        {
        }
    }
}
