using KReaBusinessLibrary.CasDeCharges;

namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Interface des classes capables de récupérer les résultats d'une combinaison dans un projet
    /// </summary>
    /// <see cref="KReaBusinessLibrary.CasDeCharges.Combinaison"/>
    public interface ICombinaisonsDecoder
    {
        /// <summary>
        /// Permet de déterminer les résultats d'un phase
        /// </summary>
        /// <param name="phase">phase où on souhaite obtenir les résultats</param>
        /// <returns>
        /// Résultats de la phase
        /// </returns>
        ResultatsCombinaisons GetResultatsCombinaisonForPhase(Phase phase,Combinaison combinaison);

        /// <summary>
        /// Retourne tous les résultats pour une phase
        /// </summary>
        ResultatsCombinaisons GetResultatsCombinaisonsForPhase(Phase phase);
    }
}
