namespace KReaBusinessLibrary.Printing
{
    /// <summary>
    /// Enumération permettant de savoir le type de cellule à créer dans le tableau
    /// </summary>
    public enum TypCell
    {
        /// <summary>
        /// A inclure dans une cellule seule
        /// </summary>
        unique,
        /// <summary>
        /// A inclure dans une cellule fusionnée à gauche avec d'autres
        /// </summary>
        gauche,
        /// <summary>
        /// A inclure dans une cellule fusionnée à droite avec d'autres
        /// </summary>
        droite
    }
}
