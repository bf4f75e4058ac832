/*
 * Extends LineToPrintWizardAncrage with six Data values and supplies the named entries for a
 * printed line of this kind. There are twelve entries, all with the shared
 * EnteteDataAssistantWidth and TypCell.unique.
 */
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.PropertiesToDisplay;

namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    public class LineToPrintWizardTirant : LineToPrintWizardAncrage
    {
        /// <summary>
        /// These six values are the ones added over the base class, and their names reappear among
        /// the entries built in GetPropertiesToDisplay.
        /// </summary>
        public Data Tp { get; set; }
        public Data F { get; set; }
        public Data Y { get; set; }
        public Data DeltaE { get; set; }
        public Data PIn { get; set; }
        public Data POut { get; set; }

        /// <summary>
        /// A new list is built on every call, so callers may modify it. Entries keep this order,
        /// with "K" placed between "PIn" and "POut". "Numero", "E", "S", "Lu", "Eh" and "K" are not
        /// declared in this class.
        /// </summary>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            return new List<IPropertiesToDisplay>() 
            { 
                new PropertiesToDisplay.PropertiesToDisplay("Numero", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("E", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique),  
                new PropertiesToDisplay.PropertiesToDisplay("S", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("Lu", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("Eh", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("Tp", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("F", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("Y", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique),  
                new PropertiesToDisplay.PropertiesToDisplay("DeltaE", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique), 
                new PropertiesToDisplay.PropertiesToDisplay("PIn", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique),          
                new PropertiesToDisplay.PropertiesToDisplay("K", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay.PropertiesToDisplay("POut", ConfigPrinting.EnteteDataAssistantWidth, TypCell.unique)             
            };
        }
    }
}
