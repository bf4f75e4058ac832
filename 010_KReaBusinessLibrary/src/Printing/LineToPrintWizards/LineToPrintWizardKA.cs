namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardKA.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardKA : LineToPrintWizardSols
    {
        /// <summary>
        /// Gets or sets the coefficient.
        /// </summary>
        /// <value>The coefficient.</value>
        public string Coefficient { get; set; }

        /// <summary>
        /// Gets the lambda.
        /// </summary>
        /// <value>The lambda.</value>
        public Data Lambda { get; set; }

        /// <summary>
        /// Gets or sets the phi.
        /// </summary>
        /// <value>The phi.</value>
        public Data Phi { get; set; }

        /// <summary>
        /// Gets or sets the delta over phi ratio.
        /// </summary>
        /// <value>The delta over phi ratio.</value>
        public Data DeltaSurPhi { get; set; }

        /// <summary>
        /// Gets or sets the beta over phi ratio.
        /// </summary>
        /// <value>The beta over phi ratio.</value>
        public Data BetaSurPhi { get; set; }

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
            // KA prints Lambda before Phi, whereas Coulomb prints Phi first and puts Lambda after
            // Beta. Anyone aligning these tables must follow each list and not assume a shared
            // order. BetaSurPhi takes the place of the plain Beta column used elsewhere. Valeur
            // stays last, so the computed value always closes the row.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Coefficient), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Lambda), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Phi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(DeltaSurPhi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(BetaSurPhi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Valeur), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }
    }
}
