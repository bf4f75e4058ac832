namespace Common.Enums
{
    /// <summary>
    /// Whether a load acts favourably or unfavourably; it picks the set of partial factors.
    /// </summary>
    public enum LoadsNature
    {
        Favorable,
        Unfavorable
    }
}
