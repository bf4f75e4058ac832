using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{    
    /// <summary>
    /// Assistant abstrait pour le calcul des coefficients de poussée et de butée d'un column.
    /// </summary>
    public abstract class AssistantCoefficientPousseeButee : Assistant
    {
        /// <summary>
        /// Protected so that only derived assistants can create one.
        /// </summary>
        protected AssistantCoefficientPousseeButee() { }
    }
}
