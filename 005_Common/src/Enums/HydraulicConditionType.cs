namespace Common.Enums
{
    /// <summary>
    /// Kind of hydraulic condition.
    /// </summary>
    public enum HydraulicConditionType
    {
        Complex,
        Custom,
        Full,
        HydrogeologicalCondition,
        Level,
        Linear,
        NoConditions,
        Phreatic,
        Piezometric,
        Pressures,
        SeepageMethod,
        Semi,
        Simple,
        StandardWaterLevels,
        Trapezoidal,
        Zw
    }
}
