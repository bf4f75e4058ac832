namespace Common.Enums
{
    /// <summary>
    /// Kind of hydraulic condition.
    /// </summary>
    public enum HydraulicConditionType
    {
        HydrogeologicalCondition,
        Phreatic
    }
}
