namespace Common.Enums
{
    /// <summary>
    /// Order HZM solutions are listed in: by size (as stored), width (section modulus), weight or stiffness.
    /// </summary>
    public enum HzmSortType
    {
        Size,
        Width,
        Weight,
        Stiffness
    }
}
