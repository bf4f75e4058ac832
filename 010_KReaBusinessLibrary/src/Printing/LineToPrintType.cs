namespace KReaBusinessLibrary.Printing
{
    /// <summary>
    /// Permet de connaitre la nature des résultats que l'on souhaite afficher
    /// </summary>
    public enum LineToPrintType
    {
        /// <summary>
        /// Picks which set of results a line belongs to: soils, wall, or anchors.
        /// </summary>
        Sols,Ecran,Ancrages
    }
}
