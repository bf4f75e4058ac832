namespace Common.Enums
{
    /// <summary>
    /// Criterion of the sheet pile optimisation.
    /// </summary>
    public enum OptimizationFactorType
    {
        Section,
        Simple,
        Weight
    }
}
