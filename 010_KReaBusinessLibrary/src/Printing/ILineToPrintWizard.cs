using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Printing
{
    /// <summary>
    /// Interface décrivant un objet capable de fournir une liste de propriétés que l'on peut afficher pour un certain type de tableau
    /// </summary>
    public interface ILineToPrintWizard
    {
        /// <summary>
        /// Retourne les propriétés du type demandé que l'on peut ajouter à un tableau
        /// </summary>
        List<IPropertiesToDisplay> GetPropertiesToDisplay();
    }
}
