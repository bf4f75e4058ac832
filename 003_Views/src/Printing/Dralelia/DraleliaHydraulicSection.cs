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
        }

        public Section HydraulicDocSection => this.DocSection;
    }
}
