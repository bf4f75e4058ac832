namespace Common.Enums
{
    /// <summary>
    /// Kind of load on the soil.
    /// </summary>
    public enum SoilLoadsType
    {
        BackSoilLoad,
        Boussinesq,
        Frame,
        PerLengthLoad,
        Permanent,
        Soil,
        Standard,
        Theoritical,
        Trapezoidal,
        Unfavorable
    }
}
