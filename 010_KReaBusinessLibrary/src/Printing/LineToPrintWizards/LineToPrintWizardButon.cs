/*
 * Gives the printed column list for strut rows. It is identical to the list in
 * LineToPrintWizardAncrageLiaison: six columns, each 55 wide and 13 high.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.Printing.PropertiesToDisplay;

namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    /// <summary>
    /// Classe représentant l'ensemble des propriétés d'une classe Data
    /// nécessaire pour calculer les caractéristique d'un butons
    /// </summary>
    public class LineToPrintWizardButon: LineToPrintWizardAncrage
    {
        /// <summary>
        /// This builds a fresh list on each call, in the order Numero, E, S, Lu, Eh, K. The
        /// compiler does not check these strings, so they must be kept in step with the property
        /// names in LineToPrintWizardAncrage by hand.
        /// </summary>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            return new List<IPropertiesToDisplay>
            {
                new PropertiesToDisplay.PropertiesToDisplay("Numero", ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay.PropertiesToDisplay("E", ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay.PropertiesToDisplay("S", ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay.PropertiesToDisplay("Lu", ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay.PropertiesToDisplay("Eh", ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay.PropertiesToDisplay("K", ConfigPrinting.EnteteDataAssistantWidth)
            };
        }
    }
}
