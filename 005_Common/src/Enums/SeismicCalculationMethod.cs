namespace Common.Enums
{
    /// <summary>
    /// Method of the seismic earth pressure calculation.
    /// </summary>
    public enum SeismicCalculationMethod
    {
        LancellottaMonobe,
        Monobe
    }
}
