namespace Kernel.Durability.Anchoring.Eccentric.Interfaces
{
    /// <summary>
    /// Eccentric anchorage items check of an anchor.
    /// </summary>
    public interface IAnchorEccentricAnchorageItemsCheck : IAbstractEccentricAnchorageItemsCheck
    {
    }
}
