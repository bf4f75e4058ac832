namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces
{
    /// <summary>
    /// Sheet pile check at the anchor level of an anchor.
    /// </summary>
    public interface IEccentricSheetPileAnchorAtAnchorPointCheck : IAbstractEccentricSheetPileAnchorageItemsCheck
    {
    }
}
