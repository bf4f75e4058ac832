namespace KReaBusinessLibrary.Localization
{
    /// <summary>
    /// Interface implémentée par les classes chargées de gérer les langues
    /// </summary>
    public interface ILocalizable
    {
        #region Accessors/Mutators
        /// <summary>
        /// Vrai si la classe a été traduite. Permets d'eviter les doubles traductions
        /// </summary>
        bool IsLocalized
        {
            // A translator sets this once it has translated the object, and checks it first so
            // text is never translated twice.
            get;
            set;
        }
        #endregion
    }
}
