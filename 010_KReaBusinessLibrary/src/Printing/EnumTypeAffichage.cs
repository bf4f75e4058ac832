namespace KReaBusinessLibrary.Printing
{
    /// <summary>
    /// Enumère les différents types d'affichages existants
    /// </summary>
    public enum EnumTypeAffichage
    {
        /// <summary>
        /// ElsEtElu shows both serviceability and ultimate results; the other two values each show
        /// only one of them.
        /// </summary>
        ElsEtElu, Els, Elu
    }
}
