namespace Common.Enums
{
    /// <summary>
    /// Seismic behaviour of a soil layer; non-operational applies no ratio.
    /// </summary>
    public enum SeismicBehaviorType
    {
        NonOperational,
        Undrained,
        Drained
    }
}
