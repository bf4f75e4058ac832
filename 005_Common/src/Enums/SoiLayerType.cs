namespace Common.Enums
{
    /// <summary>
    /// How the soil layers of a wall are defined.
    /// </summary>
    public enum SoiLayerType
    {
        LayerBehindGuideSpace,
        LayerInGuideSpace
    }
}
