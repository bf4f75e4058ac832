namespace Common.Enums
{
    /// <summary>
    /// Nature of a load: permanent or variable, favourable or not.
    /// </summary>
    public enum LoadsNature
    {
        Alternate,
        Favorable,
        Permanent,
        Quasi,
        Static,
        Variable
    }
}
