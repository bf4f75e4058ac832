namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using System;

    /// <summary>
    /// Class LineToPrintWizardSols.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizard" />
    public abstract class LineToPrintWizardSols : LineToPrintWizard
    {

#pragma warning disable 419

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets the layer name.
        /// </summary>
        /// <value>The layer name.</value>
        public string NomCouche { get; set; }
    }
}
