namespace Common.Enums
{
    /// <summary>
    /// What a manual corrosion entry gives: the total loss or a rate per year.
    /// </summary>
    public enum ManualCorrosionEntryType
    {
        TotalLoss,
        CorrosionRate
    }
}
