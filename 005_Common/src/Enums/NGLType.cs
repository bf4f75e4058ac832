namespace Common.Enums
{
    /// <summary>
    /// Shape of the natural ground level on one side of a wall.
    /// </summary>
    public enum NGLType
    {
        Horizontal,
        Inclined,
        Berm,
        Embankment
    }
}
