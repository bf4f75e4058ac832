// Stands in for WPF's System.Windows.Media.Imaging.BitmapSource and BitmapImage under Mono, for
// the tests: a bitmap read from a file is only its address, and like WPF it fails at once when
// the file is not there. Nothing is decoded.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        public virtual int PixelWidth { get; protected set; }

        public virtual int PixelHeight { get; protected set; }
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage(Uri uriSource)
        {
            if (uriSource.IsAbsoluteUri && uriSource.IsFile && !File.Exists(uriSource.LocalPath))
            {
                throw new FileNotFoundException("Could not find file '" + uriSource.LocalPath + "'.", uriSource.LocalPath);
            }

            UriSource = uriSource;
        }

        public Uri UriSource { get; }
    }
}
