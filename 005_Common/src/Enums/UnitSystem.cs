namespace Common.Enums
{
    /// <summary>
    /// Metric comes first, so it is the default unit system.
    /// </summary>
    public enum UnitSystem
    {
        Metric,
        Imperial
    }
}
