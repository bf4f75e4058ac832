namespace KReaBusinessLibrary.Localization
{
    /// <summary>
    /// Interface implémentée par toutes les classes chargées de gérer les intégrations dans les différentes langues
    /// </summary>
    public interface ILocalizer
    {
        /// <summary>
        /// Retourne la version locale d'une chaine de caractère
        /// </summary>
        /// <param name="code">Code de la chaine de caractère</param>
        /// <param name="group">Groupe de chaine de caractère</param>
        /// <returns>Chaine dans la langue sélectionnée</returns>
        string this[string code, LocalizedGroup group]
        {
            // A code is looked up within one group, so the same code may hold different text in
            // Messages, Erreurs or Controls.
            get;
        }
    }
}
