namespace KReaBusinessLibrary.Localization
{
    /// <summary>
    /// Enumération énumérant les différents types de traductions existantes
    /// </summary>
    public enum LocalizedGroup
    {
        /// <summary>
        /// Groups split strings by use, so each code only has to be unique inside its own group.
        /// </summary>
        Enumerations, Messages, Erreurs, Controls, ToolTips
    }
}
