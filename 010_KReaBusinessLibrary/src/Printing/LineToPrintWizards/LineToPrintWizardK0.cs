namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardK0.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardK0 : LineToPrintWizardSols
    {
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
        /// Gets or sets the Roc.
        /// </summary>
        /// <value>The Roc.</value>
        public Data Roc { get; set; }

        /// <summary>
        /// Gets or sets the K0.
        /// </summary>
        /// <value>The K0.</value>
        public Data K0 { get; set; }



        /// <summary>
        /// Gets the properties to display.
        /// </summary>
        /// <returns>List&lt;IPropertiesToDisplay&gt;.</returns>
        public override List<IPropertiesToDisplay> GetPropertiesToDisplay()
        {
            // The K0 row has no Coefficient or Valeur column, unlike the Rankine, Coulomb, KA and
            // KacKpc rows. Its result is printed in the K0 column, which stays last. Only Action
            // is marked TypCell.unique, while NomCouche uses the default cell type, so the two
            // leading columns are not treated alike even though they share the first-header width.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Phi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Beta), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Roc), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(K0), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }


    }
}
