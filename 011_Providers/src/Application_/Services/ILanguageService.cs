using System.Globalization;

namespace Application_.Services
{
    /// <summary>
    /// Tells the culture the texts are displayed in.
    /// </summary>
    public interface ILanguageService
    {
        /// <summary>
        /// The current display culture.
        /// </summary>
        CultureInfo GetCurrentCulture();
    }
}
