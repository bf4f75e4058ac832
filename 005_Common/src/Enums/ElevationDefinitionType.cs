namespace Common.Enums
{
    /// <summary>
    /// How the levels of a Dralelia scenario are entered and shown: as elevations (positive
    /// upwards) or as depths (positive downwards).
    /// </summary>
    public enum ElevationDefinitionType
    {
        Elevation,
        Depth
    }
}
