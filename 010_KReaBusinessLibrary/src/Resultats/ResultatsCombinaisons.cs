namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Holds the combination results for the two screens, each with its own results object.
    /// </summary>
    public class ResultatsCombinaisons
    {
        /// <summary>
        /// Résultats qui concernent l'écran de gauche pour le module EDT
        /// </summary>
        public ResultatsCombinaisonsEcran resultatEcran1 { get; set; }

        /// <summary>
        /// Résultats qui concernent l'écran de droite pour le module EDT
        /// </summary>
        public ResultatsCombinaisonsEcran resultatEcran2 { get; set; }

        public void CalculeEnveloppe()
        {

        }

        /// <summary>
        /// Constructeur des résultats de combinaisons
        /// </summary>
        public ResultatsCombinaisons()
        {
            // Both screens are created up front, so neither property is null after construction.
            this.resultatEcran1 = new ResultatsCombinaisonsEcran();
            this.resultatEcran2 = new ResultatsCombinaisonsEcran();
        }

    }
}
