namespace Common.Enums
{
    /// <summary>
    /// How the soil layers of a wall are defined.
    /// </summary>
    public enum SoiLayerType
    {
        AboveWater,
        Frontlayer,
        LayerBehindGuideSpace,
        LayerInGuideSpace,
        Loose,
        ONE_SOIL_LAYER,
        Retained,
        SelnozaAbsi
    }
}
