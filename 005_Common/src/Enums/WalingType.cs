namespace Common.Enums
{
    /// <summary>
    /// Kind of waling.
    /// </summary>
    public enum WalingType
    {
        All,
        CofraSheetPile,
        EuronormSteelWaling,
        ISection,
        SheetPile
    }
}
