namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardKacKpc.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardKacKpc : LineToPrintWizardSols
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
            // This is the smallest of the coefficient rows that carry a Coefficient string. It
            // keeps Action and NomCouche first, then Coefficient, and ends with Valeur, so the
            // result column lands in the same relative place as in the Rankine, Coulomb and KA
            // rows. There is no Beta column because the class declares no Beta property.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Coefficient), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Phi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(DeltaSurPhi), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Valeur), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }
    }
}
