namespace Common.Enums
{
    /// <summary>
    /// Whether a load on the soil is permanent or variable; it picks the G or the Q partial factor.
    /// </summary>
    public enum SoilLoadsType
    {
        Permanent,
        Variable
    }
}
