namespace Kernel.Durability.Anchoring.Eccentric.Interfaces
{
    /// <summary>
    /// Eccentric anchorage items check of a bolt.
    /// </summary>
    public interface IBoltEccentricAnchorageItemsCheck : IAbstractEccentricAnchorageItemsCheck
    {
    }
}
