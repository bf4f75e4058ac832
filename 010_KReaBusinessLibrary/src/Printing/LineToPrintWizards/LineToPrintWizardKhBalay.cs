namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System.Collections.Generic;
    using KReaBusinessLibrary.Printing.PropertiesToDisplay;

    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardKhBalay.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizardSols" />
    public class LineToPrintWizardKhBalay : LineToPrintWizardSols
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
        /// Gets the a.
        /// </summary>
        /// <value>The a.</value>
        public Data a { get; set; }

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
            // The lowercase a and kh are used as they stand. Because nameof copies the identifier
            // exactly, the printed header keys keep the same case. Renaming either property
            // changes its column key as well. This list and the Schmitt list differ only in their
            // third column.
            return new List<IPropertiesToDisplay>()
            {
                new PropertiesToDisplay("Action", ConfigPrinting.FirstEnteteDataAssistantWidth, TypCell.unique),
                new PropertiesToDisplay(nameof(NomCouche), ConfigPrinting.FirstEnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Em), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(Alpha), ConfigPrinting.EnteteDataAssistantWidth),
                new PropertiesToDisplay(nameof(a), ConfigPrinting.EnteteDataAssistantWidth),               
                new PropertiesToDisplay(nameof(kh), ConfigPrinting.EnteteDataAssistantWidth),

            };
        }
    }
}
