namespace Common.Enums
{
    /// <summary>
    /// Kind of waling offered by the waling filter; All shows every kind.
    /// </summary>
    public enum WalingType
    {
        All,
        CofraSheetPile,
        SheetPile,
        EuronormSteelWaling
    }
}
