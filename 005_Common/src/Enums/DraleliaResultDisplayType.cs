namespace Common.Enums
{
    /// <summary>
    /// How Dralelia results are shown.
    /// </summary>
    public enum DraleliaResultDisplayType
    {
        Details,
        Graph,
        Table
    }
}
