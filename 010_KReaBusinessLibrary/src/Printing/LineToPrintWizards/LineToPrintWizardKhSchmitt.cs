namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardKhSchmitt.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardKhSchmitt : LineToPrintWizardSols
    {
        /// <summary>
        /// Gets the em.
        /// </summary>
        /// <value>The em.</value>
        public Data Em { get; set; }

        /// <summary>
        /// Gets the alpha.
        /// </summary>
        /// <value>The alpha.</value>
        public Data Alpha { get; set; }

        /// <summary>
        /// Gets the EI.
        /// </summary>
        /// <value>The EI.</value>
        public Data EI { get; set; }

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
            // EI is declared on this soil row itself, not inherited, because LineToPrintWizardSols
            // has no EI and only the Ecran rows inherit one. Kh stays last, as in the other Kh
            // rows.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Em), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Alpha), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(EI), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(kh), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }
    }
}
