/*
 * Passes the key Details and ten field names under ResultDetails, from Sf to Trefd, to the
 * PrintSection base without adding a list; ResultsDetailsDocSection exposes the base's DocSection.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: Details.
    /// </summary>
    public class DraleliaResultDetailsSection : PrintSection
    {
        public DraleliaResultDetailsSection()
            : base("Details", "ResultDetails.Sf", "ResultDetails.Zc", "ResultDetails.Zp", "ResultDetails.T", "ResultDetails.TaAxial", "ResultDetails.F0", "ResultDetails.Fb", "ResultDetails.RatioF0Fb", "ResultDetails.Tdsbd", "ResultDetails.Trefd")
        {
        }

        public Section ResultsDetailsDocSection => this.DocSection;
    }
}
