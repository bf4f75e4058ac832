/*
 * Gives the printed columns of one anchorage row: Numero and the five Data values declared in
 * LineToPrintWizardAncrage. Each column is 55 wide (EnteteDataAssistantWidth) and 13 high (the
 * PropertiesToDisplay default).
 */
using KReaBusinessLibrary.ConvertibleData;
using System.Collections.Generic;
using KReaBusinessLibrary.Printing.PropertiesToDisplay;
namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    public class LineToPrintWizardAncrageLiaison : LineToPrintWizardAncrage
    {
        /// <summary>
        /// The names are string literals that match the inherited property names, so renaming one
        /// of those properties leaves these entries unchanged. A new list is built on every call,
        /// so a caller can modify it without affecting other calls.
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
