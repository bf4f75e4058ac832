namespace Common.Enums
{
    /// <summary>
    /// Kind of HZM combined wall solution.
    /// </summary>
    public enum HzmSolutionType
    {
        All,
        EnclosurePI,
        EnclosurePII,
        KingPile,
        OnlyAz,
        OnlyHz,
        Prefered,
        Shaft,
        ShiftSheet2,
        ShiftSheet3,
        ShiftSheet4,
        ShiftSheet5
    }
}
