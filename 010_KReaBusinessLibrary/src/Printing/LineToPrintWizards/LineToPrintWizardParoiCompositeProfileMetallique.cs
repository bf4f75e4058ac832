namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardParoiCompositeProfileMetallique.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardEcran" />
    public class LineToPrintWizardParoiCompositeProfileMetallique : LineToPrintWizardEcran
    {
        /// <summary>
        /// Gets or sets the profile.
        /// </summary>
        /// <value>The profile.</value>
        public string Profile { get; set; }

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
        /// Gets the ep1.
        /// </summary>
        /// <value>The ep1.</value>
        public Data ep1 { get; set; }


        /// <summary>
        /// Gets the I1.
        /// </summary>
        /// <value>The I1.</value>
        public Data I1 { get; set; }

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
            // The column order matches the PieuxMixte row with the E12 and d2 columns removed.
            // Keeping the shared columns in the same order lets the two tables be read side by
            // side. EI is inherited and stays last.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(Profile), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(E1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(eh1), ConfigPrinting.EnteteDataAssistantWidth),                
                new PropertiesToDisplay(nameof(d1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(ep1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(I1), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(E2), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(ep2), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(EI), ConfigPrinting.EnteteDataAssistantWidth),  

            };
        }
    }
}
