namespace Common.Enums
{
    /// <summary>
    /// Method of the EPD (environmental product declaration) calculation.
    /// </summary>
    public enum EpdCalculationMethod
    {
        BusinessPractices,
        ReuseAndRecycle,
        TimeOfUse
    }
}
