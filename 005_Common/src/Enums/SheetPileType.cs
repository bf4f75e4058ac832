namespace Common.Enums
{
    /// <summary>
    /// Profile family read from the sheet pile database serie: Z, U, or Null for any other.
    /// </summary>
    public enum SheetPileType
    {
        ZPile,
        UPile,
        Null
    }
}
