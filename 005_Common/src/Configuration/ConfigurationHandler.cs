using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using Common.Enums;
using Common.Language;
using Common.Utils;

namespace Common.Configuration
{
    /// <summary>
    /// Reads and writes the program's configuration file: the languages offered, the language and
    /// unit system last chosen, and the corrosion tables.
    /// </summary>
    public static class ConfigurationHandler
    {
        /// <summary>
        /// True while the Durability module runs in anchor mode (chosen on the home window).
        /// </summary>
        public static bool DurabilityIsAnchorMode { get; set; }

        /// <summary>
        /// Languages offered, in configuration order: First is the language's name ("English"),
        /// Second its culture code ("en-US"). Empty when the section is missing.
        /// </summary>
        public static List<Pair<string, string>> Languages
        {
            get
            {
                var section = ConfigurationManager.GetSection(ConfigConstants.LanguagesSection) as NameValueCollection;
                if (section == null)
                    return new List<Pair<string, string>>();
                return section.AllKeys.Select(key => new Pair<string, string>(key, section[key])).ToList();
            }
        }

        /// <summary>
        /// The corrosion tables section, or null when the configuration has none.
        /// </summary>
        public static CorrosionTablesSection CorrosionTables
        {
            get { return ConfigurationManager.GetSection(ConfigConstants.CorrosionTablesSection) as CorrosionTablesSection; }
        }

        /// <summary>
        /// Code of the language last saved, en-US when none is saved.
        /// </summary>
        public static string GetLanguage()
        {
            var language = GetConfigValue(ConfigConstants.Language);
            return string.IsNullOrEmpty(language) ? Constants.DefaultLanguageValue : language;
        }

        /// <summary>
        /// Name ("English") of the current language, as listed in Languages; the code itself when
        /// the list lacks it.
        /// </summary>
        public static string GetFullLanguage()
        {
            var code = LanguageProvider.GetCurrentLanguage();
            var language = Languages.Find(x => x.Second == code);
            return language != null ? language.First : code;
        }

        /// <summary>
        /// Unit system last saved, the default one when none or an unknown one is saved.
        /// </summary>
        public static UnitSystem GetUnitSystem()
        {
            UnitSystem unitSystem;
            if (Enum.TryParse(GetConfigValue(ConfigConstants.UnitSystem), out unitSystem))
                return unitSystem;
            return Constants.DefaultUnitSystem;
        }

        /// <summary>
        /// Saves the value under the key in the appSettings of the program's configuration file
        /// (the one ConfigurationManager reads).
        /// </summary>
        public static void SaveConfigValue(string key, string value)
        {
            var configuration = OpenConfiguration();
            var settings = configuration.AppSettings.Settings;
            if (settings[key] == null)
                settings.Add(key, value);
            else
                settings[key].Value = value;
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// The value saved under the key, read from the file itself so that a value saved since
        /// the start is seen; null when there is none.
        /// </summary>
        private static string GetConfigValue(string key)
        {
            return OpenConfiguration().AppSettings.Settings[key]?.Value;
        }

        private static System.Configuration.Configuration OpenConfiguration()
        {
            var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }
    }
}
