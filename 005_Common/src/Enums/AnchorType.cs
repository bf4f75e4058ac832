namespace Common.Enums
{
    /// <summary>
    /// ASDO is 0 and TORREVAN 1, one below their DataBaseAnchorType values.
    /// </summary>
    public enum AnchorType
    {
        ASDO,
        TORREVAN
    }
}
