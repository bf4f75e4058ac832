namespace Business.Durability.Anchor
{
    /// <summary>
    /// The anchor choice of an anchorage, with its plates.
    /// </summary>
    public interface IAnchorContext : IAnchorFixationContext
    {
    }
}
