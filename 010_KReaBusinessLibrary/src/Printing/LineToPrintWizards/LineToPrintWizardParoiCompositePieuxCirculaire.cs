namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardParoiCompositePieuxCirculaire.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardEcran" />
    public class LineToPrintWizardParoiCompositePieuxCirculaire : LineToPrintWizardEcran
    {
        /// <summary>
        /// Gets the e1.
        /// </summary>
        /// <value>The e1.</value>
        public Data E1 { get; set; }

        /// <summary>
        /// Gets the eh1.
        /// </summary>
        /// <value>The eh1.</value>
        public Data eh1 { get; set; }

        /// <summary>
        /// Gets the d1.
        /// </summary>
        /// <value>The d1.</value>
        public Data d1 { get; set; }


        /// <summary>
        /// Gets the E2.
        /// </summary>
        /// <value>The E2.</value>
        public Data E2 { get; set; }

        /// <summary>
        /// Gets the ep2.
        /// </summary>
        /// <value>The ep2.</value>
        public Data ep2 { get; set; }




        /// <summary>
        /// Gets the properties to display.
        /// </summary>
        /// <returns>List&lt;IPropertiesToDisplay&gt;.</returns>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            // Wall rows have no layer name, so only Action takes the first-header width, and every
            // stiffness input after it takes the data width. EI is the inherited property from
            // LineToPrintWizardEcran. It is placed last, after the per-material inputs, and the
            // same holds in both Composite rows that carry a Profile.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(E1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(eh1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(d1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(E2), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(ep2), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(EI), ConfigPrinting.EnteteDataAssistantWidth),               

            };
        }
    }
}
