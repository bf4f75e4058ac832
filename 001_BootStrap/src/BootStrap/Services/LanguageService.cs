/*
 * Reports the current culture from the WPF localization dictionary. When that is missing, it falls
 * back to en-US with user-overridden culture settings turned off.
 */
using Application_.Providers;
using Application_.Services;
using System.Globalization;
using WPFLocalizeExtension.Engine;

namespace BootStrap.Services
{
    class LanguageService : ILanguageService
    {
        private const string DefaultLanguageValue = "en-US";
        private readonly IAppSettingsProvider _appSettingsProvider;

        public LanguageService(IAppSettingsProvider appSettingsProvider)
        {
            this._appSettingsProvider = appSettingsProvider;
        }
        public CultureInfo GetCurrentCulture()
        {
            return LocalizeDictionary.Instance?.Culture ?? new CultureInfo(DefaultLanguageValue, false);
        }
    }
}
