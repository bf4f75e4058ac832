namespace Business.Durability.Anchor
{
    /// <summary>
    /// The bolt choice of an anchorage, with its plates.
    /// </summary>
    public interface IBoltContext : IAnchorFixationContext
    {
    }
}
