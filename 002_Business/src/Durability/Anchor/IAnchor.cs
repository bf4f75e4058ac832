namespace Business.Durability.Anchor
{
    /// <summary>
    /// A tie rod anchor of the catalogue.
    /// </summary>
    public interface IAnchor : IAnchorFixation
    {
    }
}
