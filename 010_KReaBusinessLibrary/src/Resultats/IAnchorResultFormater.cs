using System;

namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Interface décrivant comment formater un résultat pour un ancrage
    /// </summary>
    public interface IAnchorResultFormater
    {
        /// <summary>
        /// Données à afficher sur un tableau de synthèse en fonction du type d'action
        /// </summary>
        /// <param name="action">Action à utiliser</param>
        /// <param name="results">Résultats de l'action</param>
        /// <returns>Informations à insérer</returns>
        string GetDisplayString(KReaBusinessLibrary.Actions.KReaAction action, ResultatsEffortsAncrage results);


        /// <summary>
        /// Retourne vrai si le moment doit être affiché sur la synthèse
        /// </summary>
        bool ShowMomentOnSynthesis
        {
            // These two flags let a formatter hide the moment or the force column on the synthesis
            // table.
            get;
        }

        /// <summary>
        /// Retourne vrai si l'effort doit être affiché sur la synthèse
        /// </summary>
        bool ShowForceOnSynthesis
        {
            get;
        }

    }
}
