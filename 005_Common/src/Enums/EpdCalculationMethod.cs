namespace Common.Enums
{
    /// <summary>
    /// Method of the EPD (environmental product declaration) calculation.
    /// </summary>
    public enum EpdCalculationMethod
    {
        BusinessPractices,
        Businesspractice,
        Cost,
        Ifd,
        Numberofcycles,
        OnlyScenario,
        ReuseAndRecycle,
        TimeOfUse,
        UDP
    }
}
