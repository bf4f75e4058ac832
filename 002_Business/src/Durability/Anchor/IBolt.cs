namespace Business.Durability.Anchor
{
    /// <summary>
    /// A bolt of the catalogue.
    /// </summary>
    public interface IBolt : IAnchorFixation
    {
    }
}
