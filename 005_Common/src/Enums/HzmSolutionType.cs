namespace Common.Enums
{
    /// <summary>
    /// Kind of HZM combined wall solution; the name is the HzmSolution value of the sheet pile database.
    /// </summary>
    public enum HzmSolutionType
    {
        KingPile,
        Shaft,
        ShiftSheet2,
        ShiftSheet3,
        ShiftSheet4,
        ShiftSheet5
    }
}
