namespace Common.Enums
{
    /// <summary>
    /// Criterion of a sheet pile filter.
    /// </summary>
    public enum SheetPileFilterType
    {
        GoodSheetPiles,
        IthresholdValue,
        ThresholdFlangeThickness,
        ThresholdWebThickness
    }
}
