namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Interface décrivant comment les objets sont capables de charger les résultats d'un projet
    /// </summary>
    public interface IResultDecoder
    {
        /// <summary>
        /// Depuis un projet KRea, extrait les résultats de la nature souhaitée
        /// </summary>
        /// <param name="projet">projet Krea</param>
        /// <returns>
        ///	Vrai si les résultats ont pu être chargé
        /// </returns>
        bool ChargeResultatsProjet(Project projet);
     }
}
