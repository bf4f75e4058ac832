namespace Common.Enums
{
    /// <summary>
    /// Side of a wall: the front (excavation) side or the back (retained) side.
    /// </summary>
    public enum SideType
    {
        FrontSide,
        BackSide
    }
}
