using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Printing
{
    /// <summary>
    /// Permet de connaître les propriétés d'un objet
    /// </summary>
    public interface IPropertiesToDisplay
    {
        #region Accesseurs
        /// <summary>
        /// Retourne la valeur souhaitée
        /// </summary>
        string Property
        {
            get;
            set;
        }

        /// <summary>
        /// Vrai si la valeur doit être affichée
        /// </summary>
        bool Display
        {
            get;
            set;
        }

        /// <summary>
        /// Retourne vrai si la valeur est un index
        /// </summary>
        /// <remarks>
        /// Une valeur diffère de l'index par sa taille un peu plus réduite
        /// </remarks>
        bool IsIndex
        {
            // An index is drawn a little smaller than an ordinary value, which changes the layout
            // of its cell.
            get;
            set;
        }

        /// <summary>
        /// Hauteur de la propriété
        /// </summary>
        int Height
        {
            // Height and Width give the size of this property's cell in the table.
            get;
            set;
        }

        /// <summary>
        /// Largeur de la propriété
        /// </summary>
        int Width
        {
            get;
            set;
        }

        /// <summary>
        /// Permet d'indiquer que ce la valeur doit se mettre dans une cellule fusionnée
        /// </summary>
        TypCell TypCell
        {
            // Gauche and droite mark the left and right ends of a merged cell; unique keeps the
            // value in its own cell.
            get;
            set;
        }
        #endregion
    }
}
