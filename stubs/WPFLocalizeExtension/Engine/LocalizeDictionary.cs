// Stands in for WPFLocalizeExtension.Engine.LocalizeDictionary of the WPFLocalizeExtension library:
// only the culture the program reads and sets.
using System.Globalization;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    /// <summary>
    /// Holds the culture the localized values are looked up in.
    /// </summary>
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary _instance = new LocalizeDictionary();

        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        public static LocalizeDictionary Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// When true, setting Culture also sets the current thread's CurrentCulture and
        /// CurrentUICulture.
        /// </summary>
        public bool SetCurrentThreadCulture { get; set; }

        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                _culture = value ?? CultureInfo.InvariantCulture;
                if (SetCurrentThreadCulture)
                {
                    Thread.CurrentThread.CurrentCulture = _culture;
                    Thread.CurrentThread.CurrentUICulture = _culture;
                }
            }
        }
    }
}
