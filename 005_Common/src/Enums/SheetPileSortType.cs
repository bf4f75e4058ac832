namespace Common.Enums
{
    /// <summary>
    /// Order the sheet pile picker sorts its list in.
    /// </summary>
    public enum SheetPileSortType
    {
        AgDescending,
        ByWeightPerSquareMeterDecreasing,
        ByWeightPerUnitsProfile,
        ByWeightPerUnitsSurfaceAreaStrip,
        Default,
        EIDescending,
        None,
        Section,
        Stiffness,
        UnitWeight,
        WY,
        Weight,
        WeightAscending
    }
}
