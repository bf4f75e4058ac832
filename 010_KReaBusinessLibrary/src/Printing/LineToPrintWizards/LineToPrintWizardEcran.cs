namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    using KReaBusinessLibrary.ConvertibleData;


    /// <summary>
    /// Class LineToPrintWizardEcran.
    /// </summary>
    /// <seealso cref="KReaBusinessLibrary.Printing.LineToPrintWizards.LineToPrintWizard" />
    public abstract class LineToPrintWizardEcran : LineToPrintWizard
    {

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        public string Action { get; set; }

        /// <summary>
        /// Gets the EI.
        /// </summary>
        /// <value>The EI.</value>
        public Data EI { get; set; }


    }
}
