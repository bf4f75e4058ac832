/*
 * Describes one printable row whose column layout, returned by GetPropertiesToDisplay, is Action,
 * Type, Section, then the inherited EI value; the first three columns use the wider first-header
 * width and EI the standard width.
 */
namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardParoiPile.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardEcran" />
    public class LineToPrintWizardParoiPile : LineToPrintWizardEcran
    {
        /// <summary>
        /// Type and Section are plain strings rather than Data values, and each fills its own wide
        /// column.
        /// </summary>
        public string Type { get; set; }
        public string Section { get; set; }





        /// <summary>
        /// Gets the properties to display.
        /// </summary>
        /// <returns>List&lt;IPropertiesToDisplay&gt;.</returns>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            // nameof keeps each column tied to its property if it is renamed; "Action" is a
            // literal and is the only cell marked TypCell.unique.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(Type), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Section), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(EI), ConfigPrinting.EnteteDataAssistantWidth),
                
            };
        }
    }
}
