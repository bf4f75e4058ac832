namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardCoulomb.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardCoulomb : LineToPrintWizardSols
    {
        /// <summary>
        /// Gets or sets the coefficient.
        /// </summary>
        /// <value>The coefficient.</value>
        public string Coefficient { get; set; }

        /// <summary>
        /// Gets or sets the phi.
        /// </summary>
        /// <value>The phi.</value>
        public Data Phi { get; set; }

        /// <summary>
        /// Gets or sets the beta.
        /// </summary>
        /// <value>The beta.</value>
        public Data Beta { get; set; }

        /// <summary>
        /// Gets or sets the lambda.
        /// </summary>
        /// <value>The lambda.</value>
        public Data Lambda { get; set; }

        /// <summary>
        /// Gets or sets the delta over phi ratio.
        /// </summary>
        /// <value>The delta over phi ratio.</value>
        public Data DeltaSurPhi { get; set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public Data Valeur { get; set; }




        /// <summary>
        /// Gets the properties to display.
        /// </summary>
        /// <returns>List&lt;IPropertiesToDisplay&gt;.</returns>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            // Each entry names a property by nameof, so renaming a property renames its column
            // with it, while the literal "Action" is matched by text and would not follow a rename
            // of the inherited Action property. The list order is the column order. The two
            // identifying columns take the first-header width, and every numeric Data column takes
            // the common data width. Coulomb prints eight columns, the most of any soil row.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Coefficient), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Phi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Beta), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Lambda), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(DeltaSurPhi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Valeur), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }
    }
}
