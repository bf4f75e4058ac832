namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Ce qui sert à identifier les ensembles de résultats
    /// </summary>
    public enum EnumTypeVerification
    {
        /// <summary>
        /// Verification des result 
        /// </summary>
        ELS, 
        /// <summary>
        /// ELS groups the serviceability results and ELU the ultimate-limit results.
        /// </summary>
        ELU
    };
}
