namespace Common.Enums
{
    /// <summary>
    /// Order HZM solutions are sorted in.
    /// </summary>
    public enum HzmSortType
    {
        HZM,
        HzmMaxProducts,
        Iy,
        Mass,
        None,
        Size,
        Stiffness,
        Weight,
        Width,
        Wx
    }
}
