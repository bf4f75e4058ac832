namespace Common.Enums
{
    /// <summary>
    /// Order the sheet pile picker sorts its list in.
    /// </summary>
    public enum SheetPileSortType
    {
        ByWeightPerSquareMeterDecreasing,
        ByWeightPerUnitsProfile,
        ByWeightPerUnitsSurfaceAreaStrip,
        Default
    }
}
