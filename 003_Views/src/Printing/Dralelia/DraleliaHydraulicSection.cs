/*
 * Passes the key HydraulicConditions, with the condition type name and Zw of each side, to the
 * PrintSection base. It then adds a Number, Z and U list for the front condition and then the back
 * one; HydraulicDocSection exposes the DocSection.
 */
namespace Views.Printing.Dralelia
{
    using System.Windows.Documents;

    /// <summary>
    /// Printed section of the Dralelia report: HydraulicConditions.
    /// </summary>
    public class DraleliaHydraulicSection : PrintSection
    {
        public DraleliaHydraulicSection()
            : base("HydraulicConditions", "FrontHydraulicCondition.ConditionTypeName", "FrontHydraulicCondition.Zw", "BackHydraulicCondition.ConditionTypeName", "BackHydraulicCondition.Zw")
        {
            this.AddList("FrontHydraulicCondition.ItemList", "Number", "Z", "U");
            this.AddList("BackHydraulicCondition.ItemList", "Number", "Z", "U");
        }

        public Section HydraulicDocSection => this.DocSection;
    }
}
