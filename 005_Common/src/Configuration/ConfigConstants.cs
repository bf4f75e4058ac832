namespace Common.Configuration
{
    /// <summary>
    /// Keys of the values the program keeps in the appSettings of its configuration file.
    /// </summary>
    public static class ConfigConstants
    {
        /// <summary>
        /// "Language": code of the language last chosen, such as "en-US".
        /// </summary>
        public const string Language = "Language";

        /// <summary>
        /// "UnitSystem": name of the unit system last chosen, "Metric" or "Imperial".
        /// </summary>
        public const string UnitSystem = "UnitSystem";

        /// <summary>
        /// "General/Languages": section listing each language's name (key) and code (value).
        /// </summary>
        public const string LanguagesSection = "General/Languages";

        /// <summary>
        /// "CorrosionTables": section holding the corrosion rate tables.
        /// </summary>
        public const string CorrosionTablesSection = "CorrosionTables";
    }
}
