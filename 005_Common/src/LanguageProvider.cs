/*
 * Looks up localized text through WPFLocalizeExtension and switches the application's display
 * language. Keys are prefixed with "Resources:Translations:" or "Resources:Errors:", the
 * assembly:dictionary:key form the library resolves, and missing string keys come back as "KEY:"
 * plus the key. ChangeLanguage moves the UI culture, persists the choice through
 * ConfigurationHandler and raises Language_Changed. An unknown culture name falls back to en-US
 * without saving or raising the event.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using Common.Configuration;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;

namespace Common
{
    /// <summary>
    /// Event handler for changed language event.
    /// </summary>
    public class LanguageChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the new language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageChangedEventArgs"/> class.
        /// </summary>
        /// <param name="language">The new language.</param>
        /// <exception cref="System.ArgumentNullException">language</exception>
        public LanguageChangedEventArgs(string language)
        {
            // Whitespace-only names are rejected as well, and the exception type is
            // ArgumentNullException in both cases.
            if (string.IsNullOrWhiteSpace(language))
                throw new ArgumentNullException("language");
            Language = language;
        }
    }
}

namespace Common.Language
{
    public static class LanguageProvider
    {
        /// <summary>
        /// This is a static event raised with a null sender, so subscribers stay attached until
        /// they unsubscribe.
        /// </summary>
        public static event EventHandler<LanguageChangedEventArgs> Language_Changed;

        public static T Get<T>(string key)
        {
            // The generic form has no "KEY:" fallback, so a missing key yields whatever the
            // library returns for T.
            return LocExtension.GetLocalizedValue<T>("Resources:Translations:" + key);
        }

        public static string GetError(string key)
        {
            var returnValue = LocExtension.GetLocalizedValue<string>("Resources:Errors:" + key);
            if (returnValue == null)
                return "KEY:" + key;
            return returnValue;
        }

        public static string Get(string key)
        {
            var returnValue = LocExtension.GetLocalizedValue<string>("Resources:Translations:" + key);
            if (returnValue == null)
                return "KEY:" + key;
            return returnValue;
        }

        public static void ChangeLanguage(string language)
        {
            // The culture is captured before anything changes so it can be reassigned below,
            // leaving number and date formatting on the original culture while only the UI
            // language moves.
            var currentCultureInfo = CultureInfo.CurrentCulture;
            try
            {
                var cultureInfo = new CultureInfo(language);

                // Set the current culture and the current thread.
                // see:   WPFLocalizeExtension/Engine/LocalizeDictionary.cs
                LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
                LocalizeDictionary.Instance.Culture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo; //for the converter
                Thread.CurrentThread.CurrentCulture = currentCultureInfo; //for the converter 
                
                // The choice is saved only after the culture was accepted, so an invalid name is
                // never persisted.
                ConfigurationHandler.SaveConfigValue(ConfigConstants.Language, language);
                if (Language_Changed != null)
                    Language_Changed(null, new LanguageChangedEventArgs(language));
            }
            catch (ArgumentException)
            {
                // CultureNotFoundException derives from ArgumentException, so an unknown culture
                // name lands here.
                var cultureInfo = new CultureInfo(Constants.DefaultLanguageValue);
                LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
                LocalizeDictionary.Instance.Culture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo; //for the converter
                Thread.CurrentThread.CurrentCulture = currentCultureInfo; //for the converter 
            }
        }

        /// <summary>
        /// Gets the current language, en-US if none.
        /// </summary>
        /// <returns>The current language(fr-FR...)</returns>
        public static string GetCurrentLanguage()
        {
            // The invariant culture has an empty Name, which this maps to en-US.
            var result = LocalizeDictionary.Instance.Culture.Name;
            return string.IsNullOrEmpty(result) ? Constants.DefaultLanguageValue : result;
        }

        public static string GetCurrentLanguageISO()
        {
            // Unlike GetCurrentLanguage, this has no fallback.
            return LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName;
        }
    }
}
