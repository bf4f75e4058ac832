namespace Common.Enums
{
    /// <summary>
    /// Which wall a view or a result shows: the head wall, the anchor wall or both.
    /// </summary>
    public enum WallDisplayType
    {
        HeadWall,
        AnchorWall,
        Both
    }
}
