namespace Common.Enums
{
    /// <summary>
    /// Kind of steel grade.
    /// </summary>
    public enum SteelGradeTypeEnum
    {
        Undefined,
        Galvanization,
        AMLocor
    }
}
