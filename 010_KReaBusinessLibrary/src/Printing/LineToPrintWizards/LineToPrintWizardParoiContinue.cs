namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardParoiContinue.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardEcran" />
    public class LineToPrintWizardParoiContinue : LineToPrintWizardEcran
    {

        /// <summary>
        /// Gets the E.
        /// </summary>
        /// <value>The E.</value>
        public Data E { get; set; }


        /// <summary>
        /// Gets the r.
        /// </summary>
        /// <value>The r.</value>
        public Data r { get; set; }


        /// <summary>
        /// Gets the ep.
        /// </summary>
        /// <value>The ep.</value>
        public Data ep { get; set; }

        /// <summary>
        /// Gets the Rc.
        /// </summary>
        /// <value>The Rc.</value>
        public Data Rc { get; set; }


        /// <summary>
        /// Gets the properties to display.
        /// </summary>
        /// <returns>List&lt;IPropertiesToDisplay&gt;.</returns>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            // In the ParoiContinue row the inherited EI is not the last column, because Rc follows
            // it. The closing brace of the list sits on the same line as the last entry. Otherwise
            // the columns follow the pattern of the other rows: Action at the first-header width
            // and each Data value at the data width.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(E), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(r), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(ep), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(EI), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Rc), ConfigPrinting.EnteteDataAssistantWidth),            };
        }
    }
}
