namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardKhChadeisson.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardKhChadeisson : LineToPrintWizardSols
    {
        /// <summary>
        /// Gets the c.
        /// </summary>
        /// <value>The c.</value>
        public Data c { get; set; }

        /// <summary>
        /// Gets or sets the phi.
        /// </summary>
        /// <value>The phi.</value>
        public Data Phi { get; set; }



        /// <summary>
        /// Gets the kh.
        /// </summary>
        /// <value>The kh.</value>
        public Data kh { get; set; }



        /// <summary>
        /// Gets the properties to display.
        /// </summary>
        /// <returns>List&lt;IPropertiesToDisplay&gt;.</returns>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            // Only three data columns follow the two identifying ones, so this row prints five
            // cells in all. The properties c and kh keep their lowercase names, and nameof carries
            // that case into the column keys.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(c), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Phi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(kh), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }
    }
}
