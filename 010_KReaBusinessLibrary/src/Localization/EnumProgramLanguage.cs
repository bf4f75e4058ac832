namespace KReaBusinessLibrary.Localization
{
    /// <summary>
    /// énumération des différentes langues disponibles
    /// </summary>
    public enum EnumProgramLanguage
    {
        /// <summary>
        /// Values are matched by position, so new languages go at the end to keep stored or
        /// compared values stable.
        /// </summary>
        French, English, Spanish
    }
}
